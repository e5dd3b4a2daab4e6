/*
 * Shows a row of tabs above a DynamicHorizontalList, where content holds one entry count per tab.
 * Show stores the callbacks and content and clamps or resets CurrentTab. On the first show it
 * builds the tabs and entries and fires the Show trigger; while already shown it only fires
 * Update. Toggling a tab reloads the list with that tab's count. Each built entry is passed to
 * initElementCallback together with the current tab and the entry index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Framework.Ui;
using Evmefen.Shared.InversionOfControl;
namespace Evmefen.Prilaza.Presentation.Generic.HorizontalItemSelect
{
  public class HorizontalItemSelectView : MonoBehaviour
  {
    public GameObject TabPrefab;
    public Transform TabParent;
    public DynamicHorizontalList List;
    public Text EmptyText;
    private List<TabView> tabViews;
    private Action<int, TabView> initTabCallback;
    private Action<int, int, GameObject> initElementCallback;
    private Animator animator;
    private List<int> currentContent;
    /// <summary>
    /// Index into currentContent and tabViews. It is kept across Show calls unless a reset is
    /// requested.
    /// </summary>
    public int CurrentTab { get; private set; }
    public bool IsShown { get; private set; }
    /// <summary>
    /// Write-only; it forwards the callback to the list's OnListInitialized.
    /// </summary>
    public Action OnShowCompleted
    {
      set
      {
        this.List.OnListInitialized = value;
      }
    }
    public void Show(List<int> content, bool resetCurrentTab, Action<int, TabView> initTabCallback, Action<int, int, GameObject> initElementCallback, bool showNoPlayerText = false)
    {
      // Null content leaves the callbacks, content and CurrentTab unchanged.
      if (content == null)
        return;
      this.initTabCallback = initTabCallback;
      this.initElementCallback = initElementCallback;
      this.currentContent = content;
      this.animator = this.GetComponent<Animator>();
      // Keeps the previous tab if it is still in range, otherwise takes the last tab. For example,
      // a previous tab of 3 with 2 entries gives Mathf.Min(1, 3) = 1. Empty content or a reset
      // gives 0.
      if (!resetCurrentTab && this.currentContent.Count != 0)
        this.CurrentTab = Mathf.Min(this.currentContent.Count - 1, this.CurrentTab);
      else
        this.CurrentTab = 0;
      // While shown, the new content and callbacks are stored but tabs and entries are not
      // rebuilt. UpdateContent runs only on the hidden-to-shown path.
      if (this.IsShown)
      {
        this.animator.SetTrigger("Update");
      }
      else
      {
        this.UpdateContent();
        this.animator.SetTrigger("Show");
        this.IsShown = true;
      }
      // EmptyText is optional. Its message uses the no-players key when showNoPlayerText is set
      // and the no-items key otherwise.
      if (!(this.EmptyText != (UnityEngine.Object) null))
        return;
      this.EmptyText.text = IoC.Get<ILoca>().Get(!showNoPlayerText ? "_INTERFACE_CONTENT_ITEMAUSWAHL_KEINE_ITEMS_" : "_INTERFACE_CONTENT_ITEMAUSWAHL_KEINE_SPIELER_");
    }
    public void Hide()
    {
      // Hiding does nothing unless shown. Because IsShown becomes false, the next Show rebuilds
      // the content.
      if (!this.IsShown)
        return;
      this.animator.SetTrigger("Hide");
      this.IsShown = false;
    }
    public TabView GetCurrentTab()
    {
      // Needs built tabs, which exist only when the last rebuild had at least two entries.
      // tabViews is null before the first rebuild and empty after a rebuild with zero or one
      // entry.
      return this.tabViews[this.CurrentTab];
    }
    public int GetTabIndex(TabView tab)
    {
      // Returns -1 for a tab not in the current list.
      return this.tabViews.IndexOf(tab);
    }
    private void UpdateContent()
    {
      if (this.tabViews == null)
        this.tabViews = new List<TabView>();
      // Cleared on every rebuild so that tab indices match the new content.
      this.tabViews.Clear();
      // With no content, the old tabs are destroyed, the list is cleared and EmptyText is shown,
      // while TabParent stays active.
      if (this.currentContent.Count < 1)
      {
        this.TabParent.gameObject.SetActive(true);
        // Destroy is deferred to the end of the frame, so childCount stays stable while this loop
        // walks the children.
        for (int index = 0; index < this.TabParent.childCount; ++index)
          UnityEngine.Object.Destroy((UnityEngine.Object) this.TabParent.GetChild(index).gameObject);
        this.UpdateEntries(0);
        return;
      }
      else if (this.currentContent.Count > 1)
      {
        // Two or more entries get one tab each.
        this.TabParent.gameObject.SetActive(true);
        for (int index = 0; index < this.TabParent.childCount; ++index)
          UnityEngine.Object.Destroy((UnityEngine.Object) this.TabParent.GetChild(index).gameObject);
        for (int index = 0; index < this.currentContent.Count; ++index)
        {
          GameObject go = UnityEngine.Object.Instantiate<GameObject>(this.TabPrefab);
          go.transform.SetParent(this.TabParent, false);
          Toggle component1 = go.GetComponent<Toggle>();
          TabView tabView = go.GetComponent<TabView>();
          this.tabViews.Add(tabView);
          // Only CurrentTab starts switched on. OnValueChanged is called by hand to set the icon
          // colour, because setting isOn before the listener is added triggers no callback.
          component1.isOn = index == this.CurrentTab;
          tabView.OnValueChanged(component1.isOn);
          component1.group = this.TabParent.GetComponent<ToggleGroup>();
          // Copies the loop index so each listener keeps its own tab index.
          int id = index;
          component1.onValueChanged.AddListener((UnityAction<bool>) (val =>
          {
            tabView.OnValueChanged(val);
            // The tab being switched off only recolours itself. Only the newly switched-on tab
            // reloads entries, and reselecting the current tab reloads nothing.
            if (!val)
              return;
            if (this.CurrentTab != id)
            {
              this.UpdateEntries(this.currentContent[id]);
              this.CurrentTab = id;
            }
          }));
          this.initTabCallback(id, tabView);
        }
      }
      else
      {
        // A single entry needs no tabs, so TabParent is hidden if it is assigned.
        if ((UnityEngine.Object) this.TabParent != (UnityEngine.Object) null)
          this.TabParent.gameObject.SetActive(false);
      }
      // Entry count of the selected tab. For example, content {4, 0, 7} with CurrentTab 2 builds 7
      // entries.
      this.UpdateEntries(this.currentContent[this.CurrentTab]);
    }
    /// <summary>
    /// A count of zero or less leaves the list empty and shows EmptyText. A positive count starts
    /// the list's Init coroutine, hides EmptyText, and for each entry calls initElementCallback
    /// before asking the event system to evaluate the tutorial.
    /// </summary>
    private void UpdateEntries(int entryCount)
    {
      this.List.Clear();
      if (entryCount > 0)
      {
        this.StartCoroutine(this.List.Init(entryCount, (Action<int, GameObject>) ((id, go) =>
        {
          this.initElementCallback(this.CurrentTab, id, go);
          IoC.Get<IEventSystem>().Notify<TutorialClientEventPlayload>(new TutorialClientEventPlayload(TutorialEvents.EvaluateTutorial));
        })));
        this.List.EntryParent.gameObject.SetActive(true);
        if (!(this.EmptyText != (UnityEngine.Object) null))
          return;
        this.EmptyText.gameObject.SetActive(false);
      }
      else
      {
        if (!(this.EmptyText != (UnityEngine.Object) null))
          return;
        this.EmptyText.gameObject.SetActive(true);
      }
    }
  }
}
