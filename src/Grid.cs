/*
 * Builds a scrollable set of item instances from a prefab under a content RectTransform and relays
 * their events to two public delegates. Create instantiates each item, hooks its selection to the
 * grid and fires onItemLoaded for it. Selection then flows from the item through
 * HandleOnSelectedHandler and ItemSelected to onItemSelected. NotifyDataSetChange fires
 * onItemLoaded again for every tracked item, and Destroy removes the instances and drops the list.
 */
using System.Collections;
using System.Collections.Generic;
using AddComponent;
using UnityEngine;

public class Grid : MonoBehaviour
{
    public delegate void OnItemLoadedHandler(ListItemBase item);
    public delegate void OnItemSelectedHandler(ListItemBase item);

    public OnItemLoadedHandler onItemLoaded;
    public OnItemSelectedHandler onItemSelected;

    [SerializeField] private RectTransform _content;
    private List<ListItemBase> _itemsList;

    /// <summary>
    /// With clear set, every subscriber is removed after this one call, so later loads notify
    /// nobody until a handler is added again.
    /// </summary>
    public void ItemLoaded(ListItemBase item, bool clear = false)
    {
        if (onItemLoaded != null)
        {
            onItemLoaded(item);
            if (clear)
            {
                onItemLoaded = null;
            }
        }
    }

    public void ItemSelected(ListItemBase item, bool clear = false)
    {
        if (onItemSelected != null)
        {
            onItemSelected(item);
            if (clear)
            {
                onItemSelected = null;
            }
        }
    }

    /// <summary>
    /// Starts a new tracked list, so items from an earlier Create stay in the scene but are no
    /// longer reached by Destroy or NotifyDataSetChange.
    /// </summary>
    public void Create(int items, ListItemBase listItemPrefab)
    {
        _itemsList = new List<ListItemBase>();

        for (int i = 0; i < items; i++)
        {
            ListItemBase newItem = CreateNewItem(listItemPrefab, i);
            // Assigns rather than adds, so any handler already on the item is replaced by the
            // grid's relay.
            newItem.onSelected = HandleOnSelectedHandler;

            //It is IMPORTANT to call the next instruction after add the "OnSelectedHandler"
            newItem.Index = i;
            _itemsList.Add(newItem);

            // Fires in index order, e.g. items = 3 gives load calls for items 0, 1 and 2.
            ItemLoaded(newItem);
        }
    }

    ListItemBase CreateNewItem(ListItemBase prefab, int index)
    {
        GameObject instance = Instantiate(prefab.gameObject);

        // SetParent keeps the world position, and the scale is then reset to one relative to the
        // content.
        instance.transform.SetParent(_content.transform);
        instance.transform.localScale = Vector3.one;

        instance.SetActive(true);

        return instance.GetComponent<ListItemBase>();
    }

    void HandleOnSelectedHandler(ListItemBase item)
    {
        ItemSelected(item);
    }

    public void NotifyDataSetChange()
    {
        if (_itemsList == null)
            return;

        foreach (ListItemBase item in _itemsList)
        {
            ItemLoaded(item);
        }
    }

    public void CenterOnItem(int index)
    {
        StartCoroutine(CenterOnItemCoroutine(index));
    }

    IEnumerator CenterOnItemCoroutine(int index)
    {
        //Wait for adjust the contents first (ContentSizeFitter.cs handle this)
        yield return new WaitForEndOfFrame();

        // With at least one item, the content's anchored position is reset to zero; a missing or
        // empty list leaves it where it is.
        if (_itemsList != null && _itemsList.Count > 0)
        {
            _content.anchoredPosition = Vector2.zero;
        }
    }

    /// <summary>
    /// The calls inside resolve to Unity's Object.Destroy overload for each item's GameObject;
    /// clearing the list afterwards makes NotifyDataSetChange do nothing until the next Create.
    /// </summary>
    public void Destroy()
    {
        if (_itemsList != null)
        {
            for (int i = 0; i < _itemsList.Count; i++)
            {
                Destroy(_itemsList[i].gameObject);
            }

            _itemsList.Clear();
            _itemsList = null;
        }
    }
}
