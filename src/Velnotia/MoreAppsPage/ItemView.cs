/*
 * Exposes one list entry's icon, name label and button so they can be filled after instantiation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Velnotia.MoreAppsPage
{
    public class ItemView : MonoBehaviour
    {
        public Image icon;
        public Text appName;
        public Button btn;
    }
}
