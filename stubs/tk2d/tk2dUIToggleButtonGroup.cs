// Stand-in for 2D Toolkit's toggle button group (tabs). Nothing in the game listens to or reads which button is
// selected, so setting it does nothing.
using UnityEngine;

public class tk2dUIToggleButtonGroup : MonoBehaviour
{
    public int SelectedIndex
    {
        // Ignored here; 2D Toolkit selects that toggle button.
        set { }
    }
}
