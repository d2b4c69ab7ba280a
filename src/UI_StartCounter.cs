/*
 * Runs the pre-match sequence: it shows stage tutorials and publishes the result and light panels
 * to shared game state. It then either coordinates readiness over the network or, offline, sets up
 * the boards and plays a local 3-2-1 countdown. When the countdown ends it unpauses the game,
 * stamps the start time used by the clock, starts the enemy AI and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_StartCounter : MonoBehaviour {

    private int left;
    private Text shower;
    private int timeLeft = 3;
    private Animator HL;
    private Connect02_GameConnect C2GC;

    public GameObject[] teach;
    public GameObject horizionLine;
    public GameObject backGround;
    public GameObject winP, lossP, lightP, light2P;

    // Use this for initialization
    void Start () {
        if(Self08_GameInformation.stageID == 1)
        {
            teach[0].SetActive(true);
        }else
        {
            Destroy(teach[0]);
        }
        if (Self08_GameInformation.stageID == 2)
        {
            this.Invoke("actTeach", 4);
        }else
        {
            Destroy(teach[1]);
        }
        shower = this.GetComponent<Text>();
        shower.text = "X";
        Self08_GameInformation.WinPanel = winP;
        Self08_GameInformation.LossPanel = lossP;
        Self08_GameInformation.Light1Panel = lightP;
        Self08_GameInformation.Light2Panel = light2P;
        HL = horizionLine.GetComponent<Animator>();
		C2GC = GameObject.Find("Data").GetComponent<Connect02_GameConnect> ();
        // Online: if the connection is already ready, the server sends start and a client sends
        // countdown; otherwise this side announces it is ready.
        if(Self08_GameInformation.IsOnline)
        {
        if(C2GC.is_Ready()){
            if(Connect02_GameConnect.isServer){
                C2GC.send_Start();
            }else{
                C2GC.send_CountDown();
            }
        }else{
            C2GC.send_Ready();
        }
        }else{
            if(Self08_GameInformation.IsInfinityMode){
                // Applies infinityUpgrade and increments Wave once per ladder step above 1; ladder
                // 4 runs it three times.
                for(int i = 1;i < Self08_GameInformation.Ladder;i++){
                    Self08_GameInformation.infinityUpgrade();
                    Self08_GameInformation.Wave ++;
                }
            }
            Self08_GameInformation.OurBoard.BoardInitial(Self08_GameInformation.Data.get_shipData(),Self08_GameInformation.Data.get_posData(),Self08_GameInformation.Data.get_faceData(), "Player1");
            Self08_GameInformation.EnemyBoard.BoardInitialCom(Self08_GameInformation.get_shipData(1),Self08_GameInformation.get_posData(1));
            if(Self08_GameInformation.IsTargetMode || Self08_GameInformation.IsAttackMode){
                Self08_GameInformation.PortBoard.BoardInitialCom(true);
            }
            Invoke("countDown", 0.5f);
        }
    }
    private void actTeach(){
        teach[1].SetActive(true);
    }
    private void countDown(){
        left = timeLeft;
        // Schedules count at 0, 1 and 2 seconds, showing 3, 2 and 1, then startInitialize at 3
        // seconds.
        for( int i = 0;i < timeLeft;i++){
            this.Invoke("count",i);
        }
        this.Invoke("startInitialize",timeLeft);
    }
    private void count(){
        shower.text = left + "";
        left--;
    }
    private void startInitialize(){
        HL.Play("UI5_02");
        shower.text = "start";
        this.Invoke("start",0.6f);
    }
    private void start(){
        Self08_GameInformation.IsPause = false;
        // timePath marks the match start, and the clock measures elapsed time from it.
        Self08_GameInformation.timePath = Time.time;
        Self08_GameInformation.EnemyBoard.AIStarter();
        backGround.SetActive(false);
        this.gameObject.SetActive(false);
    }
}
