// Stand-in for the TypeOutScript text typer (outside code that is not served here): while On, it
// types FinalText into the Text on its object, a character a frame; reset clears the text and
// stops typing.
using UnityEngine;
using UnityEngine.UI;

public class TypeOutScript : MonoBehaviour
{
    public bool On;
    public bool reset;
    public string FinalText = "";

    void Update()
    {
        Text text = GetComponent<Text>();
        if (reset)
        {
            text.text = "";
            reset = false;
            On = false;
        }
        if (On && text.text.Length < FinalText.Length)
            text.text = FinalText.Substring(0, text.text.Length + 1);
    }
}
