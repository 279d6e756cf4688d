/*
 * Draws the coin meter and lives on the HUD each frame, trades a full meter for an extra life, and
 * shows the level-up text for two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelScript : MonoBehaviour
{
    public static int coinCount;
    public Text coinCountText;
    public Text healthText;
    public Text lvlUpText;
    public float showFor;
    public bool showText;
    // Start is called before the first frame update
    void Start()
    {
        showText = false;
        showFor = 2;

    }

    // Update is called once per frame
    void Update()
    {
        coinCountText.text = "Coin o` Meter: " + coinCount + "%";
        if (coinCount >= 100)
        {
            // The meter empties at 100 even when lives are already 3, and then no life or text is
            // given; with each coin adding 10, ten pickups fill it.
            coinCount = 0;
            if (PlayerScript.lives < 3)
            {
                PlayerScript.lives += 1;
                showText = true;
            }
        }
        if (PlayerScript.lives > 3)
        {
            PlayerScript.lives = 3;
        }

        healthText.text = "Lives: " + PlayerScript.lives;

        LevelUp();
    }
    private void LevelUp()
    {
        if (showText == true)
        {
            lvlUpText.gameObject.SetActive(true);
            showFor -= Time.deltaTime;
            if (showFor <= 0)
            {
                lvlUpText.gameObject.SetActive(false);
                showText = false;
                showFor = 2;
            }
        }
    }
}
