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
            var iPhone = Application.platform == RuntimePlatform.IPhonePlayer;
            var apps = iPhone ? _itemLoader.IosApps : _itemLoader.AndroidApps;
            var storeLink = iPhone ? "itms-apps://itunes.apple.com/app/id" : "market://details?id=";
            foreach (var app in apps)
            {
                var url = storeLink + app.AppId;
                var item = new ItemContainer();
                item.sprite = app.AppIcon;
                item.appName = app.AppName;
                item.btnAction = () => Application.OpenURL(url);
                _scrollController.AddItem(item);
            }
        }
    }
}
