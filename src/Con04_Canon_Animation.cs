/*
 * Declares a MonoBehaviour with no fields or methods.
 */
using UnityEngine;

public class Con04_Canon_Animation : MonoBehaviour {
}
