/*
 * Each enabled flag opens its network's share page through Application.OpenURL. With several flags
 * set, activateMessage opens one page per flag, in the order Facebook, Twitter, Google.
 */
using UnityEngine;

public class ShareButton : MonoBehaviour
{

    public bool Facebook = false;
    public bool Twitter = false;
    public bool Google = false;

    void Start()
    {

    }

    void Update()
    {

    }

    private void activateMessage()
    {
        if (Facebook)
        {
            Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=game.studio.example");
        }
        if (Twitter)
        {
            Application.OpenURL("http://twitter.com/share?url=http://game.studio.example/&text=I just finished playing the demo of %23Qasir al-Wasat from @GameStudio, check it out at ");
        }
        if (Google)
        {
            Application.OpenURL("https://plus.google.com/share?url=http://game.studio.example");
        }
    }
}
