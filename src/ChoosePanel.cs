/*
 * Mode picker: each button opens AlonePanel, closes this panel and writes Mode.Level or Mode.Alone
 * to the WaveController two levels up. That mode later decides which message AlonePanel's start
 * button sends.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChoosePanel : UIBase
{
    public Button btn_level;
    public Button btn_alone;
    private void Start()
    {
        btn_level.onClick.AddListener(() =>
        {
            Singleton<UIManager>.Instance.OpenUI(PanelName.AlonePanel);
            Singleton<UIManager>.Instance.CloseUI(PanelName.ChoosePanel);
            transform.parent.parent.gameObject.GetComponent<WaveController>().mode = Mode.Level; 
        });
        btn_alone.onClick.AddListener(() =>
        {
            Singleton<UIManager>.Instance.OpenUI(PanelName.AlonePanel);
            Singleton<UIManager>.Instance.CloseUI(PanelName.ChoosePanel);
            transform.parent.parent.gameObject.GetComponent<WaveController>().mode = Mode.Alone;
        });
    }

    void Update()
    {
        
    }
}
