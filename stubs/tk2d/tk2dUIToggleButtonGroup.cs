// Stand-in for 2D Toolkit's toggle button group (tabs): which button is selected. Nothing in the game listens to
// its change, so setting it only keeps the index.
using UnityEngine;

public class tk2dUIToggleButtonGroup : MonoBehaviour
{
    [SerializeField] private int selectedIndex;

    public int SelectedIndex
    {
        get { return selectedIndex; }
        set { selectedIndex = value; }
    }
}
