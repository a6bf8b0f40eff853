// Stand-in for the Facebook SDK example menus' base (plain stand-in): buttons pressed by label, results kept for reading.
using UnityEngine;

namespace Facebook.Unity.Example
{
    public abstract class MenuBase : MonoBehaviour
    {
        public string Status = string.Empty;
        public string LastResponse = string.Empty;
        string pressed;

        protected abstract void GetGui();

        // One GUI pass with the button of that label pressed; true when the menu drew such a button.
        public bool Press(string label)
        {
            pressed = label;
            OnGUI();
            bool drawn = pressed == null;
            pressed = null;
            return drawn;
        }

        protected bool Button(string label)
        {
            if (label != pressed)
            {
                return false;
            }
            pressed = null;
            return true;
        }

        protected void HandleResult(IResult result)
        {
            if (result == null)
            {
                Status = "Error";
                LastResponse = "Null Response";
            }
            else if (!string.IsNullOrEmpty(result.Error))
            {
                Status = "Error";
                LastResponse = result.Error;
            }
            else
            {
                Status = "Success";
                LastResponse = result.RawResult;
            }
            Debug.Log("[" + GetType().Name + "] " + Status + ": " + LastResponse);
        }

        void OnGUI()
        {
            GetGui();
        }
    }
}
