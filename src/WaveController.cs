using UnityEngine;
using TMPro;

public class WaveController : MonoBehaviour
{
    public VillageLogic logic;
    public ScenesManager scenesManager;
    public TMP_Text mainText;
    // Start is called before the first frame update
    void Start()
    {
        logic=GetComponent<VillageLogic>();
        scenesManager=GetComponent<ScenesManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (logic.timer == 5)
        {
            mainText.text="You have"+logic.timer.ToString()+"seconds! hurry up!";
        }
        if(logic.timer==0)
        {
            scenesManager.LoadSecondLevel();
        }
    }
}
