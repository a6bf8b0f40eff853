/*
 * Fills a popup with a title, body text and an optional action button. setTitle shows text only
 * and hides the button, while setPopup and setPopupHandler show it and bind its click to a method
 * named by string on a given behaviour. closeBtn hides the popup, destroys the object named
 * Managers and reloads scene 0.
 */
using UnityEngine;

public class PopUpFacebookHandler : MonoBehaviour {

    public UILabel Title;
    public UILabel Text;
    public UILabel btnText;
    public UIButton btn1;
    public UIButton close;

    // Use this for initialization
    void Start() {
        
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void setTitle(string _Title, string _Text) {
        Title.text = _Title;
        Text.text = _Text;
        btn1.gameObject.SetActive(false);
    }

    public void setPopup(string _Title, string _Text, string buttonTxt, MonoBehaviour targetCallback, string methodName) {
        Title.text = _Title;
        Text.text = _Text;
        btn1.gameObject.SetActive(true);

        btnText.text = buttonTxt;


        // Clearing first leaves exactly one click handler after each call instead of a growing
        // list.
        btn1.onClick.Clear();
        btn1.onClick.Add(new EventDelegate(targetCallback, methodName));
    }


    public void setPopupHandler(MonoBehaviour targetCallback, string methodName) {
        btn1.gameObject.SetActive(true);

        btn1.onClick.Clear();
        btn1.onClick.Add(new EventDelegate(targetCallback, methodName));
    }
    public void closeBtn() {
        gameObject.SetActive(false);
        Destroy(GameObject.Find("Managers"));
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }
}
