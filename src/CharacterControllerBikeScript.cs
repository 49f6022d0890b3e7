/*
 * Drives a rider's Animator from input and race state. Callers set the direction and crash flags
 * through the setters, and Update copies each flag into its Animator bool every frame, so a change
 * shows on the next frame and holds until the flag is set back. StartEngine and the two win calls
 * write to the Animator at once, and nothing here clears them again.
 */
using UnityEngine;



public class CharacterControllerBikeScript : MonoBehaviour
{
    public Animator CharAnim;
    private int stateManager;
    private bool forward, back, left, right, crashed, win1, win2;


    public void setForward(bool a)
    {
        forward = a;
    }

    public void setBack(bool a)
    {
        back = a;
    }

    public void setLeft(bool a)
    {
        left = a;
    }

    public void setRight(bool a)
    {
        right = a;
    }

    public void StartEngine()
    {
        CharAnim.SetBool("Start", true);
    }
    public void setCrashed(bool a)
    {
        crashed = a;
    }
    public void setWin1()
    {
        CharAnim.SetBool("win", true);
    }

    public void setWin2()
    {
        CharAnim.SetBool("win2", true);
    }

    /// <summary>
    /// Each if/else pair amounts to SetBool(name, flag). Rewriting all five bools every frame keeps
    /// the Animator matching the stored flags even if something else changed one, and each
    /// parameter name must exist in the controller.
    /// </summary>
    void Update()
    {
        if (crashed)
        {
            CharAnim.SetBool("crashed", true);
        }
        else if (!crashed)
        {
            CharAnim.SetBool("crashed", false);
        }

        if (forward)
        {
            CharAnim.SetBool("Run", true);
        }
        else if (!forward)
        {
            CharAnim.SetBool("Run", false);

        }
        if (back)
        {
            CharAnim.SetBool("back", true);
        }
        else if (!back)
        {
            CharAnim.SetBool("back", false);
        }
        if (left)
        {
            CharAnim.SetBool("LeftCheck", true);

        }
        else if (!left)
        {
            CharAnim.SetBool("LeftCheck", false);
        }

        if (right)
        {
            CharAnim.SetBool("RightCheck", true);

        }
        else if (!right)
        {
            CharAnim.SetBool("RightCheck", false);
        }
    }
}
