// Stand-in for the Facebook SDK examples' menu base (Facebook.Unity.Example.MenuBase): there is no
// GUI here; Click(label) presses the menu button with that label.
using UnityEngine;

namespace Facebook.Unity.Example
{
    public abstract class MenuBase : MonoBehaviour
    {
        string m_Pressed;

        /// <summary>What the last result showed.</summary>
        public string LastResponse;

        protected abstract void GetGui();

        protected bool Button(string label) { return label == m_Pressed; }

        /// <summary>The player presses a button: the menu's GUI runs once with that button down.</summary>
        public void Click(string label)
        {
            m_Pressed = label;
            try { GetGui(); }
            finally { m_Pressed = null; }
        }

        protected void HandleResult(IResult result)
        {
            if (result == null) LastResponse = "Null Response\n";
            else if (!string.IsNullOrEmpty(result.Error)) LastResponse = "Error Response:\n" + result.Error;
            else if (result.Cancelled) LastResponse = "Cancelled Response:\n" + result.RawResult;
            else if (!string.IsNullOrEmpty(result.RawResult)) LastResponse = "Success Response:\n" + result.RawResult;
            else LastResponse = "Empty Response\n";
            Debug.Log(LastResponse);
        }
    }
}
