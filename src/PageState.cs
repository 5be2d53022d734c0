/*
 * Holds a private enum naming five menu pages.
 */
using UnityEngine;

public class PageState : MonoBehaviour
{

    enum State
    {
        Title_Page,
        Menu_Page,
        Setting_Page,
        Store_Page,
        Help_Page
    }

}
