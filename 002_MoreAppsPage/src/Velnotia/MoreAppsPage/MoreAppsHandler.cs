using UnityEngine;
using UnityEngine.Events;

namespace Velnotia.MoreAppsPage
{
    /// <summary>
    /// Fills the list with the platform's apps from the ItemLoader; each item's button opens the
    /// app's store page.
    /// </summary>
    public class MoreAppsHandler : MonoBehaviour
    {
        public class ItemContainer
        {
            public Sprite sprite;
            public string appName;
            public UnityAction btnAction;
        }

        [SerializeField]
        private ItemLoader _itemLoader;

        [SerializeField]
        private MoreAppsScrollController _scrollController;

        private void Start()
        {
            _scrollController.ClearList();
            bool iPhone = Application.platform == RuntimePlatform.IPhonePlayer;
            foreach (var app in iPhone ? _itemLoader.IosApps : _itemLoader.AndroidApps)
            {
                string url = (iPhone ? "itms-apps://itunes.apple.com/app/id" : "market://details?id=") + app.AppId;
                _scrollController.AddItem(new ItemContainer { sprite = app.AppIcon, appName = app.AppName, btnAction = () => Application.OpenURL(url) });
            }
        }
    }
}
