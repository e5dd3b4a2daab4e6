/*
 * Builds a horizontal list by instantiating EntryPrefab entryCount times under EntryParent and
 * letting the callback fill each entry by its index, then calls OnListInitialized. Init is a
 * coroutine, so it only runs when started with StartCoroutine. Clear destroys every child of
 * EntryParent, whatever created it.
 */
using System;
using System.Collections;
using UnityEngine;
namespace Evmefen.Prilaza.Presentation.Generic.HorizontalItemSelect
{
  public class DynamicHorizontalList : MonoBehaviour
  {
    public GameObject EntryPrefab;
    public Transform EntryParent;
    public Action OnListInitialized;
    public IEnumerator Init(int entryCount, Action<int, GameObject> initEntryCallback)
    {
      // a frame later: the caller sets the current tab and OnListInitialized after starting it
      yield return null;
      for (int index = 0; index < entryCount; ++index)
      {
        GameObject go = UnityEngine.Object.Instantiate<GameObject>(this.EntryPrefab);
        go.transform.SetParent(this.EntryParent, false);
        initEntryCallback(index, go);
      }
      if (this.OnListInitialized != null)
        this.OnListInitialized();
      yield break;
    }
    public void Clear()
    {
      for (int index = 0; index < this.EntryParent.childCount; ++index)
        UnityEngine.Object.Destroy(this.EntryParent.GetChild(index).gameObject);
    }
  }
}
