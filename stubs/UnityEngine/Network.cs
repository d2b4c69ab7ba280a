// Stand-in for Unity's legacy network: one process is its own peer (a loopback), so an RPC sent to
// the others runs the [RPC] method of that name on the components of the sender's own object.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RPC : Attribute { }

    public enum RPCMode { Others }

    public sealed class NetworkView : Behaviour
    {
        public void RPC(string name, RPCMode mode, params object[] args)
        {
            var targets = gameObject.components.OfType<MonoBehaviour>()
                .Select(c => (c, m: Engine.Method(c.GetType(), name, args.Length)))
                .Where(x => x.m != null && x.m.GetCustomAttribute<RPC>() != null).ToList();
            if (targets.Count == 0) { Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to '" + gameObject.name + "'"); return; }
            foreach (var (c, m) in targets) Engine.Send(c, name, args);
        }
    }

    public static class Network
    {
        public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
            => Object.Instantiate(prefab, position, rotation);
    }
}
