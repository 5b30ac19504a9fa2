/*
 * Holds inspector-editable app entries, each with an icon, display name and id, kept as separate
 * Android and iOS arrays.
 */
using UnityEngine;

namespace Velnotia.MoreAppsPage
{
    [AddComponentMenu("More Apps/Item Loader")]
    public class ItemLoader : MonoBehaviour
    {
        [System.Serializable]
        public class ItemElement
        {
            public Sprite AppIcon  ;
            public string AppName  ;
            public string AppId    ;
        }

        public ItemElement[] AndroidApps;
        public ItemElement[] IosApps   ;
    }
}
