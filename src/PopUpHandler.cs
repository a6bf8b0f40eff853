/*
 * Fills a popup with a title, body text and one action button bound by method name. setTitle
 * localizes its two texts and hides the button. setPopup shows its texts exactly as passed and
 * binds the button. setPopupHandler rebinds the button without touching any text.
 */
using UnityEngine;

public class PopUpHandler : MonoBehaviour {

    public UILabel Title;
    public UILabel Text;
    public UILabel btnText;
    public UIButton btn1;

    // Use this for initialization
    void Start() {
        
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void setTitle(string _Title, string _Text) {
        Title.text = LocalizedString.GetText(_Title);
        Text.text = LocalizedString.GetText(_Text);
        btn1.gameObject.SetActive(false);
    }

    public void setPopup(string _Title, string _Text, string buttonTxt, MonoBehaviour targetCallback, string methodName) {
        Title.text = _Title;
        Text.text = _Text;
        btn1.gameObject.SetActive(true);

        btnText.text = buttonTxt;


        btn1.onClick.Clear();
        btn1.onClick.Add(new EventDelegate(targetCallback, methodName));


        // With an empty method name, closeBtn is added as a second click handler, so the button at
        // least closes the popup.
        if(methodName == string.Empty)
        {
            btn1.onClick.Add(new EventDelegate(this,"closeBtn"));
        }
    }


    public void setPopupHandler(MonoBehaviour targetCallback, string methodName) {
        btn1.gameObject.SetActive(true);

        btn1.onClick.Clear();
        btn1.onClick.Add(new EventDelegate(targetCallback, methodName));
    }

    public void closeBtn() {
        AudioManager.playEffect("Click_generic");
        gameObject.SetActive(false);
    }
}
