/*
 * Shows lines from a text asset in a dialogue box while the player is within whatIsNearby of this
 * object, advancing with Return and closing after endAtLine. Leaving the area clears hasBeenRead,
 * so the dialogue plays again on return.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextBoxScript : MonoBehaviour
{
    public GameObject textBox;
    public Text theText;
    public TextAsset textFile;
    public string[] textLines;
    public bool hasBeenRead;

    public LayerMask ThePlayer;
    public bool isPlayerNearby;
    public float whatIsNearby;

    public int currentLine;
    public int endAtLine;
    // Start is called before the first frame update
    void Start()
    {
        Deactivate();
        if(textFile != null)
        { 
            textLines = (textFile.text.Split('\n'));
        }
        if (endAtLine == 0)
        {
            // An endAtLine of 0 means show every line; a three-line file gives index 2.
            endAtLine = textLines.Length - 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        isPlayerNearby = Physics2D.OverlapCircle(transform.position, whatIsNearby, ThePlayer);
        if (isPlayerNearby == true && hasBeenRead == false)
        {
            Activate();
            theText.text = textLines[currentLine];
            if (Input.GetKeyDown(KeyCode.Return) && currentLine < endAtLine)
            {
                currentLine += 1;
            }
            else if (Input.GetKeyDown(KeyCode.Return) && currentLine == endAtLine)
            {
                // This keeps the box closed while the player stays nearby.
                hasBeenRead = true;
                Deactivate();
            }
        }
        else
        {
            Deactivate();    
        }
        if (isPlayerNearby == false)
        {
            hasBeenRead = false;
        }
    }

    private void Deactivate()
    {
        textBox.SetActive(false);
        theText.text = " ";
        // Deactivate also runs every frame the player is away, so the dialogue restarts from its
        // first line.
        currentLine = 0;
    }

    private void Activate()
    {
        textBox.SetActive(true);
    }
}
