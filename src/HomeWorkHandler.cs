/*
 * Grades a three-picture quiz. Each button press passes an index: correct picks show a right
 * sprite and add one to a counter shared on Gameplay_Script_Handler.gsh, while wrong picks only
 * show a wrong sprite. Once that counter reaches three, the OK button appears and can finish the
 * level.
 */
using UnityEngine;
using UnityEngine.UI;
public class HomeWorkHandler : MonoBehaviour
{
    public Button[] RightButtons, WrongButtons;
    public Sprite[] RightTexture, WrongTextures;
    public GameObject Ok_Button, mStudyCanvas;
    /// <summary>
    /// The order matters: the first three values index the right arrays directly, and the last
    /// three are offset by three to index the wrong arrays.
    /// </summary>
    enum Options {Cat, Dog, Owl , Cat_Wrong, Dog_Wrong, Owl_Wrong};
    public void CompareAnswer(int value)
    {
        print("value =" + value);
        if(value == (int)Options.Cat || value == (int)Options.Dog || value == (int)Options.Owl)
        {
            RightButtons[value].gameObject.GetComponent<Image>().overrideSprite = RightTexture[value];
            // Disabling the wrong button at the same index stops a solved picture from being
            // marked wrong afterwards.
            WrongButtons[value].transform.GetComponent<Button>().interactable = false;
            // The right button stops taking presses too, so each picture counts once.
            RightButtons[value].interactable = false;
            Gameplay_Script_Handler.gsh.options_count += 1;
        }
        else if(value == (int)Options.Cat_Wrong || value == (int)Options.Dog_Wrong || value == (int)Options.Owl_Wrong)
        {
            // Example: value 4 (Dog_Wrong) minus 3 gives index 1, so the second wrong button shows
            // its wrong sprite.
            WrongButtons[value - (int)Options.Cat_Wrong].gameObject.GetComponent<Image>().overrideSprite = WrongTextures[value - (int)Options.Cat_Wrong];
            print("wrong value =" + value);
        }

        if(Gameplay_Script_Handler.gsh.options_count == 3)
           Ok_Button.SetActive(true);
    } 

    public void Complete_Pressed()
    {
        // The counter is checked again here, so the press does nothing until three right answers
        // are in.
        if(Gameplay_Script_Handler.gsh.options_count == 3)
        {
             Gameplay_Script_Handler.gsh.fadeToBlack.SetActive(true);
            Gameplay_Script_Handler.gsh.level_complete_dailoug(2);
            mStudyCanvas.SetActive(false);
        }
        
    }
}
