// Stand-in for Ultimate Game Tools' AutomaticLOD component: the game only looks it up, so it is empty.
using UnityEngine;

public class AutomaticLOD : MonoBehaviour
{
}
