/*
 * Builds a list of app entries: AddItem instantiates the prefab, fills its ItemView from an
 * ItemContainer, parents it under the fitter and counts it, while ClearList destroys those
 * children and resets the count. The other methods are button handlers that quit, open a link or
 * destroy the whole root hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Velnotia.MoreAppsPage
{
    public class MoreAppsScrollController : MonoBehaviour
    {
        [SerializeField]
        private Image _itemPrefab;

        [SerializeField]
        private ContentSizeFitter _fitter;

        private int _itemCount;

        private void Awake()
        {

        }

        public void AddItem(MoreAppsHandler.ItemContainer itemData)
        {
            // The prefab must also carry an ItemView, or GetComponent returns null and the next
            // line throws.
            var go = Instantiate(_itemPrefab);
            var itemView = go.GetComponent<ItemView>();
            itemView.btn.onClick.AddListener(itemData.btnAction);
            itemView.appName.text = itemData.appName;
            itemView.icon.sprite = itemData.sprite;

            go.transform.SetParent(_fitter.transform);
            // SetParent keeps world position by default, which can change local scale, so scale is
            // reset to prefab size.
            go.transform.localScale = Vector3.one;
            _itemCount++;
        }

        public void ClearList()
        {
            // Destroy is deferred to the end of the frame, so the cleared children still exist
            // until then.
            _itemCount = 0;
            foreach (Transform child in _fitter.transform)
            {
                if (child != _fitter.transform)
                {
                    Destroy(child.gameObject);
                }
            }
        }

        public int ItemCount
        {
            get { return _itemCount; }
        }

        public void YesButton()
        {
            Application.Quit();
        }

        public void NoButton()
        {
            Destroy(transform.root.gameObject);
        }

        public void MoreButton()
        {
            Application.OpenURL(AdConstants.developerAccountLink);
        }

        public void MoreMenuDestroy()
        {
            Destroy(transform.root.gameObject);
        }
    }
}
