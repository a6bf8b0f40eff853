/*
 * Forwards design, resource and Google Play business events to GameAnalytics through static
 * methods that use the single instance set in Awake. When DebugAnlitics is on, design and resource
 * events are also appended to a text log that OnGUI draws in red across the top of the screen.
 */
using GameAnalyticsSDK;
using UnityEngine;

/// <summary>
/// classe con scopo preminentemente di facilitare test
/// l'invio di eventi. è fornita di un interfaccia utente
/// </summary>
public class AnaliticsManager : MonoBehaviour {

    public static AnaliticsManager instance;

    public bool DebugAnlitics = true;
    protected string debugEvString = string.Empty;

    private int index = 0;
    private float deltaTime = 0.0f;
    public string text;
    private float messageDuration = 4f;


    void Awake()
    {
        // The static methods read this field, so calling them before Awake runs throws
        // NullReferenceException.
        instance = this;
        DontDestroyOnLoad(this.gameObject);

    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // deltaTime counts seconds since the last logged event; each logged event resets it to
        // zero.
        deltaTime += Time.deltaTime;

    }

    /// <summary>
    /// il metodo chiama un metodo di gameanalytics 
    /// per salvare l'evento passato
    /// </summary>
    /// <param name="eventString">Event string.</param>
    public static void SendDesignEvent(string eventString)
    {
        // The event reaches GameAnalytics whether or not the debug log is on; the flag only
        // decides whether it is shown.
        if(instance.DebugAnlitics)
        {
            instance.deltaTime = 0.0f;
            instance.debugEvString = eventString;
            instance.printOnScreen();
        }
        else
        {
            instance.debugEvString = string.Empty;
        }
        GameAnalytics.NewDesignEvent(eventString);
    }

        /// <param name="flowType">Flow type.</param>
        /// <param name="currency">Currency type.</param>
        /// <param name="amount">Amount.</param>
        /// <param name="itemType">Item type.</param>
        /// <param name="itemId">Item identifier</param>
    public static void SendResourceEvent(GAResourceFlowType flowType,  string currency, float amount, string itemType, string itemId)
    {
        if (instance.DebugAnlitics)
        {
            instance.deltaTime = 0.0f;
            instance.debugEvString = flowType.ToString() + " " + currency + " " + amount + " " + itemType + " " + itemId;
            instance.printOnScreen();
        }
        else
        {
            instance.debugEvString = string.Empty;
        }
        GameAnalytics.NewResourceEvent(flowType, currency, amount, itemType, itemId);
    }

    public static void sendbusinessevent(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
    {
        // Business events skip the debug log entirely.
        GameAnalytics.NewBusinessEventGooglePlay(currency, amount, itemType, itemId, cartType, receipt, signature);
    }

    #region USER INTERFACE
    void OnGUI()
    {
        if(instance.DebugAnlitics)
        {
            int w = Screen.width, h = Screen.height;

            GUIStyle style = new GUIStyle();

            // Sizes scale with screen height using integer division: at 1080 pixels high the label
            // is 21 pixels tall with a font size of 32.
            Rect rect = new Rect(0, 20, w, h * 2 / 100);
            style.alignment = TextAnchor.UpperLeft;
            style.fontSize = h * 3 / 100;
            style.normal.textColor = new Color(0.0f, 0.0f, 1.0f, 1.0f);
            style.normal.textColor = Color.red;
            style.hover.textColor = Color.red;
            GUI.Label(rect, text, style);
        }
    }

    void printOnScreen()
    {

            text += string.Format("\n Send event - {0}", debugEvString);
            index++;
            // The index is never reset, so from the 15th event on every call cuts the text up to
            // and including its first newline. The first cut removes only the leading newline that
            // each entry starts with.
            if (index >= 15)
            {
                text = text.Substring(text.IndexOf('\n') + 1);
            }
        

    }
    #endregion


}
