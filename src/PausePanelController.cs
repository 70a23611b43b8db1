using UnityEngine;

public class PausePanelController : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before either method is called, or it throws.
    /// </summary>
    public GameObject pausePanel;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void showPausePanel() 
    {
        pausePanel.SetActive(true);
    }

    public void hidePausePanel()
    {
        pausePanel.SetActive(false);
    }
}
