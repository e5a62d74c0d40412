/*
 * Spins a sprite one degree per frame, shows a description object while fewer than three dragon
 * chips are opened, and updates a countdown label once a second toward the dragon egg end time.
 * Under an hour it uses a minutes:seconds format, otherwise a longer one; at zero it stops its own
 * timer and hides the label.
 */
using UnityEngine;
using DataProxy.Base;
using AldaRix.GameEngine.Network.Tools;
using AldaRix.GameEngine.SilverLight;

public class DragonEggMainPanel : MonoBehaviour {
    public GButton btn_close;
    public GameObject sp_rotate;
    public GameObject go_model_container;
    public UILabel lb_title;
    public UILabel lb_time;
    public GameObject go_des;
    public DragonItemScript[] items;
    public UITexture model_Texture;
    /// <summary>
    /// Rotation angle in degrees; it grows by one each frame and never wraps.
    /// </summary>
    private int z = 0;

    void Start() {
        // Runs repeatFun at once, then every second, until repeatFun cancels itself.
        InvokeRepeating("repeatFun", 0f, 1f);
    }

    void Update() {
        z++;
        sp_rotate.transform.localEulerAngles = new Vector3(0, 0, z);
        go_des.SetActive(DataProxyInstance.GetInstance().roleDataProxy.openedDragonChipCount < 3);
    }

    private void repeatFun() {
        TimeProcess time = DataProxyInstance.GetInstance().roleDataProxy.dragonEggTimeProcess;
        long currentTime = time.GetCurrentTimeMs();
        // Integer division truncates, so 1999 ms left gives 1 second.
        long totalSec = (time.GetEndMs() - currentTime) / 1000;

        string sec = string.Empty;
        if (totalSec < 3600L) {
            sec = UIHelper.FormatSecsMS(totalSec, "00:00");
            if (totalSec <= 0) {
                sec = string.Empty;
                this.CancelInvoke("repeatFun");
                lb_time.gameObject.SetActive(false);
            }
        }
        else {
            sec = UIHelper.FormatSecs2(totalSec, "01:00:00");
        }
        lb_time.text = string.Format("{0}后可领取", sec);
    }
}
