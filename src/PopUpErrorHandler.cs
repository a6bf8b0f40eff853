using UnityEngine;

public class PopUpErrorHandler : MonoBehaviour {

    public UILabel title;
    public UILabel message;
    public UILabel detailedMessage;
    public UILabel btnActionLabel;
    public GameObject btnclose;

    public delegate void OnErrorActionClick();
    public static event OnErrorActionClick onErrorActionClick;

    public static bool isShowError;

    public static PopUpErrorHandler instance = null;

    // Use this for initialization
    void Start() {
        instance = this;
    }

    // Update is called once per frame
    void Update() {

    }

    public static void ShowErrorMessage(string _title, string _message, string _bttonText, string _detailedMessage = "", string _messageAppend = "")
    {
       if (!isShowError)
        {
            isShowError = true;
            if (instance != null)
            {
                instance.showErrorMessage(_title, _message, _bttonText, _detailedMessage, _messageAppend);
            }
            else
            {
                GameObject go =
                    GameObject.Instantiate(Resources.Load<GameObject>("Prefab/pnl_Error_Allert"));

                go.transform.parent = GameObject.FindObjectOfType<UIRoot>().transform;
                go.transform.localScale = new Vector3(1, 1, 1);
                go.transform.localPosition = new Vector3(0, 0, 0);
                go.GetComponent<PopUpErrorHandler>().showErrorMessage(_title, _message, _bttonText, _detailedMessage, _messageAppend);
                go.SetActive(true);
            }
        }
    }
    public static void ShowErrorMessage(string _title, string _message, string _bttonText, bool removeXbutton, string _detailedMessage = "", string _messageAppend = "")
    {
        if (!isShowError)
        {
            isShowError = true;
            if (instance != null)
            {
                instance.showErrorMessage(_title, _message, _bttonText, _detailedMessage, _messageAppend);
                instance.btnclose.SetActive(!removeXbutton);
            }
            else
            {
                GameObject go =
                    GameObject.Instantiate(Resources.Load<GameObject>("Prefab/pnl_Error_Allert"));

                go.transform.parent = GameObject.FindObjectOfType<UIRoot>().transform;
                go.transform.localScale = new Vector3(1, 1, 1);
                go.transform.localPosition = new Vector3(0, 0, 0);
                go.GetComponent<PopUpErrorHandler>().showErrorMessage(_title, _message, _bttonText, _detailedMessage, _messageAppend);
                go.GetComponent<PopUpErrorHandler>().btnclose.SetActive(!removeXbutton);
                go.SetActive(true);
            }
        }
    }

    public void showErrorMessage(string _title, string _message, string _bttonText, string _detailedMessage = "", string _messageAppend = "")
    {
        isShowError = true;
        GetComponent<UIPanel>().depth = 1000;
        title.text = LocalizedString.GetText(_title);
        message.text = LocalizedString.GetText(_message);
        message.text += _messageAppend;
        btnActionLabel.text = LocalizedString.GetText(_bttonText);

        if (detailedMessage != null)
        {
            detailedMessage.text = _detailedMessage == string.Empty ? string.Empty : LocalizedString.GetText(_detailedMessage);
        }

        gameObject.SetActive(true);
    }

    public void btnActionClick()
    {
        isShowError = false;
        gameObject.SetActive(false);

        if (onErrorActionClick != null)
        {
            onErrorActionClick();
        }

    }

    public void onErrorClose()
    {
        isShowError = false;
        Application.Quit();
    }

    public static void OnConnectionErrorActionClick()
    {
        Time.timeScale = 1f;
        isShowError = false;
        Debug.Log("OnConnectionErrorActionClick");
        DestroyImmediate(GameObject.Find("Managers"));
        instance.Invoke("asd", 0.1f);
    }
    public static void OnCriticalErrorActionClick()
    {
        isShowError = false;
        Application.Quit();
    }


    public void asd()
    {
        Debug.Log("asd");
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }

    public static void OnVersionErrorActionClick()
    {
        isShowError = false;
        AudioManager.playEffect("Click_generic");

        string url = "market://details?id=com.example.shootingrangechallenge";

        #if !UNITY_EDITOR
        Application.OpenURL(url);
        Destroy(GameObject.Find("Managers"));
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        #endif
    }
}
