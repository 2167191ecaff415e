// Stand-in for the UI library's text label, which can't be had here: a component that only holds
// the text it shows.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}
