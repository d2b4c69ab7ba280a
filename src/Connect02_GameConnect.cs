/*
 * Ends a match and passes start, ready, lose and log messages to the other peer through
 * NetworkView RPCs. Starting a match runs across both peers. send_CountDown makes the remote run
 * send_Start, which builds that peer's board as Player1 and sends StartGame back, so this peer
 * builds its own board as Player2. Both boards come from the Self03_Data read in Start. send_Lose
 * ends the local match as a loss and, when online, makes the remote call set_Winner(true).
 */
using UnityEngine;
using UnityEngine.UI;

//v0.4.6	增加前置準備中的時間
public class Connect02_GameConnect : MonoBehaviour {

	public static bool isServer = true;
	public static bool isClient;

    public static bool isWinner;

    public Texture2D[] winSet;
    public Texture2D[] lossSet;

    /// <summary>
    /// Set only when the other peer's Ready RPC arrives and cleared by set_Winner; send_Ready does
    /// not set it on the sending side.
    /// </summary>
    private bool starter;

    private Self03_Data Data;

    private int endType;

	// Use this for initialization
	void Start () {
		Data = GetComponent<Self03_Data>();
	}

	/** 是否已經完成的標記 **/
	public bool is_Ready ()
	{
		return starter;
	}

	public void reset_Shower(GameObject assign)
	{

	}

    /// <summary>
    /// Pauses the game and picks the result image index. Offline, the first true mode flag in the
    /// order checked gives 1 to 6, and if no flag is set the last value is kept. Online the index
    /// is 0. Infinity mode also forces a win and calls countTotal. winSet and lossSet must have an
    /// entry at the chosen index.
    /// </summary>
    public void set_Winner(bool win)
    {
        Self08_GameInformation.IsPause = true;
        if (Self08_GameInformation.IsInfinityMode)
        {
            win = true;
            Self08_GameInformation.countTotal();
        }
        if (!Self08_GameInformation.IsOnline)
        {
            if (Self08_GameInformation.IsNormal)
            {
                endType = 1;
            }
            else if (Self08_GameInformation.IsBaseMode)
            {
                endType = 2;
            }
            else if (Self08_GameInformation.IsAttackMode)
            {
                endType = 3;
            }
            else if (Self08_GameInformation.IsRetreat)
            {
                endType = 4;
            }
            else if (Self08_GameInformation.IsTargetMode)
            {
                endType = 5;
            }
            else if (Self08_GameInformation.IsInfinityMode)
            {
                endType = 6;
            }
        }
        else {
            if (Self08_GameInformation.IsPVC)
            {
                endType = 0;
            }
            else
            {
                endType = 0;
            }
        }
        isWinner = win;
        // timePath is read as the match start time and replaced by the elapsed whole seconds: a
        // start of 12 with Time.time 95.7 gives 83.
        Self08_GameInformation.timePath = (int)(Time.time - Self08_GameInformation.timePath);
        if (win)
        {
            Self08_GameInformation.WinPanel.SetActive(true);
            Self08_GameInformation.WinPanel.GetComponent<RawImage>().texture = winSet[endType];
            Self08_GameInformation.Light1Panel.SetActive(true);
            Self08_GameInformation.Light2Panel.SetActive(true);
        }
        else {
            Self08_GameInformation.LossPanel.SetActive(true);
            Self08_GameInformation.LossPanel.GetComponent<RawImage>().texture = lossSet[endType];
        }
        starter = false;
        Self08_GameInformation.NextScene = "S06_EndScene";
    }

    /** 傳輸用 common 採用 RPC 群播廣播 **/
    public void send_Message (string message)
	{
        // In the editor the message is only printed locally with an E/ prefix, and no RPC is sent.
        if (!Application.isEditor){
            GetComponent<NetworkView> ().RPC ("PrintText", RPCMode.Others, message);
            Self08_GameInformation.Print.set_Text("Send" + message);
        }
        else
        {
            Self08_GameInformation.Print.set_Text("E/Send" + message);
        }
	}

    [RPC]
    void PrintText(string message)
    {
        Self08_GameInformation.Print.set_Text("Receive" + message);
    }

    /** 傳輸到進入遊戲的開始標記 **/
    public void send_Ready()
    {
        if (!Application.isEditor)
        {
            GetComponent<NetworkView>().RPC("Ready", RPCMode.Others);
        }
    }

    [RPC]
    void Ready()
    {
        Self08_GameInformation.Print.set_Text("Game is ready!");
        starter = true;

        // The scene must contain an object named Cost_Text with UI04_Cost_Count, since
        // GameObject.Find returns null otherwise.
        GameObject.Find("Cost_Text").GetComponent<UI04_Cost_Count>().ready();     // 開始數點數
    }

    /** 前置準備中的倒數 **/
    public void send_CountDown()
    {
        GetComponent<NetworkView>().RPC("CountDown", RPCMode.Others);
    }

    /// <summary>
    /// Runs on the peer that received send_CountDown; it builds that peer's board and sends
    /// StartGame back.
    /// </summary>
    [RPC]
    void CountDown()
    {
        send_Start();
    }

    

    /** 傳輸到載入船隊上場的 **/
    public void send_Start ()
	{
        /// 使用資料做為參考來建立場上的單位
        Self08_GameInformation.OurBoard.BoardInitial (Data.get_shipData (), Data.get_posData (), Data.get_faceData (), "Player1");
        /// 傳輸開始標記到遠端
        GetComponent<NetworkView> ().RPC ("StartGame", RPCMode.Others);
	}

	/** 傳輸開始時會接收到的 **/
	[RPC]
	void StartGame ()
	{
        /// 使用資料做為參考來建立場上的單位
        Self08_GameInformation.OurBoard.BoardInitial (Data.get_shipData (), Data.get_posData (), Data.get_faceData (), "Player2");
	}

	

	/** 傳輸已戰敗 **/
	public void send_Lose ()
	{
        set_Winner(false);
        if (Self08_GameInformation.IsOnline) {
            GetComponent<NetworkView>().RPC("WinGame", RPCMode.Others);
        }
    }

    [RPC]
    void WinGame()
    {
        set_Winner(true);
    }
}
