/*
 * Lays out a row of GameObjects inside a ScrollRect's content, scales each one by its distance
 * from the viewport centre, and after a drag lets the ScrollRect's own inertia run until the
 * horizontal speed falls below _snapAtVelocity, then eases the content toward the item nearest the
 * centre. Start feeds the inspector values to Init, which reparents the items and positions them.
 * Each frame Update scales the items, advances the state machine and raises OnItemFocus when the
 * nearest index changes. The state goes None, then Dragging on drag begin, Gliding on drag end and
 * Snapping once slow enough, and it leaves Snapping only on the next drag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DiscoDave
{
    /// <summary>
    /// Moves scroll content so it snaps on item closest to the middle
    /// after drag happens and decelerates below some predefined value 
    /// </summary>
    [RequireComponent(typeof(ScrollRect))]
    public class SnappingScroll : MonoBehaviour, IBeginDragHandler, IEndDragHandler
    {
        /// <summary>
        /// States of scroll component
        /// </summary>
        private enum State
        {
            /// <summary>
            /// UpdateState does nothing in None and Dragging; the ScrollRect moves the content
            /// itself in those states.
            /// </summary>
            None,
            Dragging,
            Gliding,
            Snapping
        }

        /// <summary>
        /// Items attached to scroll
        /// </summary>
        public GameObject[] _items;

        /// <summary>
        /// Speed at which scroll content decelerates, 
        /// after its value drops below that number it starts gliding 
        /// and then snaps on closes item
        /// </summary>
        public float _snapAtVelocity = 50;

        /// <summary>
        /// Spacing between items in pixels 
        /// </summary>
        public float _itemSpacing = 125;

        /// <summary>
        /// Default item scale
        /// </summary>
        public float _itemNormalScale = 100;

        /// <summary>
        /// Item scale when item is in the middle
        /// </summary>
        public float _itemSnappedScale = 300;

        /// <summary>
        /// Normalized distance from which focused item
        /// starts to change scale from normal to focused
        /// </summary>
        public float _itemSnapProximity = .2f;


        /// <summary>
        /// Dispatched at item focus change
        /// </summary>
        [SerializeField]
        public ScrollFocusEvent OnItemFocus = new ScrollFocusEvent();

        private ScrollRect _scrollRect;
        private RectTransform _content;
        private RectTransform _scrollRectTransform;

        /// <summary>
        /// Target content x chosen once on entering Snapping; it stays fixed while the offset eases
        /// toward it.
        /// </summary>
        private float _scrollSnappedOffset;
        private int _scrollSnappedItemIndex;
        /// <summary>
        /// Both indices start at -1, so the first Update raises OnItemFocus for the nearest item
        /// unless there are no items, where NearestIndexToSnap also returns -1.
        /// </summary>
        private int _focusedItemIndex;
        private int _lastFocusedItemIndex;

        private State _state;

        private void Awake()
        {
            _scrollRect = GetComponent<ScrollRect>();
            _scrollRectTransform = _scrollRect.GetComponent<RectTransform>();

            _content = _scrollRect.content;

            _state = State.None;
            _focusedItemIndex = -1;
            _lastFocusedItemIndex = -1;

            // Guarantees Start hands Init a non-null sequence when the inspector array is unset.
            _items = _items ?? Enumerable.Empty<GameObject>().ToArray();
        }

        private void Start()
        {
            var paramz = new ScrollLayoutParams()
            {
                ItemSpacing = _itemSpacing,
                ItemNormalScale = _itemNormalScale,
                ItemSnappedScale = _itemSnappedScale
            };
            // Runs in Start, after Awake has cached the content. Init can also be called later at
            // runtime with other items.
            Init(_items, paramz);
        }

        /// <summary>
        /// Sets items and layout parameters at runtime
        /// </summary>
        public void Init(IEnumerable<GameObject> items, ScrollLayoutParams paramz)
        {
            _itemSpacing = paramz.ItemSpacing;
            _itemNormalScale = paramz.ItemNormalScale;
            _itemSnappedScale = paramz.ItemSnappedScale;

            // ToArray snapshots the sequence, so later changes to the caller's collection do not
            // reach the scroll.
            _items = items.ToArray();

            ParentItemsTo(_content);
            LayoutItems();
        }

        /// <summary>
        /// Makes each item a child of the content so that moving the content moves the items;
        /// LayoutItems then overwrites their local positions.
        /// </summary>
        private void ParentItemsTo(Transform parent)
        {
            foreach (var item in _items)
            {
                item.transform.parent = _content;
            }
        }

        private float ContentOffset()
        {
            return _content.anchoredPosition.x;
        }
        private void SetContentOffset(float x)
        {
            var offset = _content.anchoredPosition;
            offset.x = x;
            _content.anchoredPosition = offset;
        }
        private float ScrollWidth()
        {
            return _scrollRectTransform.rect.width;
        }
        /// <summary>
        /// Treats the item's local x plus the content offset as its x inside the viewport. For
        /// example, with width 800, spacing 125 and offset -125, item 1 at 525 lands at 400, so the
        /// distance is 0.
        /// </summary>
        private float DistToFocus(GameObject item, float contentOffset, float windowWidth)
        {
            var windowCenterX = windowWidth / 2;
            var itemX = item.transform.localPosition.x;

            return Mathf.Abs(itemX + contentOffset - windowCenterX);
        }

        private void Update()
        {
            ScaleItems();
            UpdateState();
            NotifyItemFocus();
        }

        private void NotifyItemFocus()
        {
            _focusedItemIndex = NearestIndexToSnap();
            if (_lastFocusedItemIndex != _focusedItemIndex)
            {
                OnItemFocus.Invoke(_focusedItemIndex);
                _lastFocusedItemIndex = _focusedItemIndex;
            }
        }
        private void UpdateState()
        {
            switch (_state)
            {
                case State.None:
                    break;
                case State.Dragging:
                    break;
                case State.Gliding:
                    // The velocity comes from the ScrollRect's inertia after release.
                    var isSlowEnough = Math.Abs(_scrollRect.velocity.x) < _snapAtVelocity;
                    if (isSlowEnough)
                    {
                        // Zeroes the ScrollRect's inertia so that it does not fight the eased
                        // offset.
                        _scrollRect.StopMovement();

                        _scrollSnappedItemIndex = NearestIndexToSnap();
                        _scrollSnappedOffset = _scrollSnappedItemIndex < 0 ? 0 : OffsetForSnapOnItem(_scrollSnappedItemIndex);

                        _state = State.Snapping;
                    }
                    break;
                case State.Snapping:
                    {
                        // Covers about 3·deltaTime of the remaining gap each frame, which is 5% at
                        // 60 fps. The offset approaches the target without landing on it exactly,
                        // and it keeps being written while the state stays Snapping.
                        var lerped = Mathf.Lerp(ContentOffset(), _scrollSnappedOffset, Time.deltaTime * 3);

                        SetContentOffset(lerped);
                        break;
                    }
            }
        }

        private void ScaleItems()
        {
            var scrollWidth = ScrollWidth();
            var contentOffset = ContentOffset();

            // Radius within which items grow, for example 800 × 0.2 = 160 px.
            var snapProximity = scrollWidth * _itemSnapProximity;

            foreach (var item in _items)
            {
                var distToFocus = DistToFocus(item, contentOffset, scrollWidth);
                // Proximity is 1 at the centre and 0 at or beyond the radius. A distance of 80
                // gives 0.5, which with the defaults lerps to a scale of 200.
                var proximity = 1 - Mathf.Min(distToFocus / snapProximity, 1);

                var scale = Mathf.Lerp(_itemNormalScale, _itemSnappedScale, proximity);
                item.transform.localScale = new Vector3(scale, scale, scale);
            }
        }

        private void LayoutItems()
        {
            var scrollWidth = ScrollWidth();
            var scrollCenterX = scrollWidth / 2;

            var contentH = _content.sizeDelta.y;
            // Extra width lets the last item reach the centre, so 800 + 4 × 125 = 1300 for five
            // items. With no items the term is negative, and Max keeps the width at 800.
            var contentW = Math.Max(scrollWidth, scrollWidth + (_items.Length - 1) * _itemSpacing);

            _content.sizeDelta = new Vector2(contentW, contentH);

            for (int i = 0; i < _items.Length; i++)
            {
                var itemHnd = _items[i];
                // Item i sits at centre + i × spacing, so at offset 0 item 0 is centred.
                var x = scrollCenterX + i * _itemSpacing;
                var itemPos = new Vector3(x, 0, 0);
                itemHnd.transform.localPosition = itemPos;
            }

            // Scrolls to the left end so that item 0 starts centred.
            _scrollRect.horizontalNormalizedPosition = 0;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            _state = State.Dragging;
        }
        public void OnEndDrag(PointerEventData eventData)
        {
            _state = State.Gliding;
        }

        private int NearestIndexToSnap()
        {
            // A positive offset, where content is pulled past the start, is clamped to 0 and gives
            // index 0.
            var clampedOffset = Math.Min(0, ContentOffset());

            // The index comes from the spacing, not from item positions. An offset of -190 gives q
            // = 1.52, which rounds to 2; Min caps it at the last index.
            var q = Math.Abs(clampedOffset) / _itemSpacing;
            return Math.Min((int)(q + 0.5f), _items.Length - 1);
        }

        private float OffsetForSnapOnItem(int itemIndex)
        {
            var itemT = _items[itemIndex].transform;
            var x = itemT.localPosition.x;

            var scrollCenterX = ScrollWidth() / 2;

            // Places the item's x at the viewport centre. With the layout, item i gives -i ×
            // spacing, for example -250 for item 2 at spacing 125.
            var offset = -(x - scrollCenterX);

            return offset;
        }

        /// <summary>
        /// Gets state of scroll
        /// </summary>
        public ScrollState GetState()
        {
            // Snapped is true for the whole easing phase, not only on arrival. SnappedItemIndex is
            // whichever item is currently nearest.
            return new ScrollState()
            {
                Snapped = _state == State.Snapping,
                SnappedItemIndex = _focusedItemIndex
            };
        }
    }
}
