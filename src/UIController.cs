using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using UIMenu;

/// <summary>
/// The menu: every content registers here by id ("Name".GetHashCode()). It shows and hides
/// contents, swaps whole configurations (a configuration's contents, read from
/// Resources/Menu/MenuConfigurations, plus extra ids), keeps the undo steps, the popups and the
/// input block.
/// </summary>
public class UIController : MonoBehaviour
{
    public static UIController Menu { get; private set; }

    readonly Dictionary<int, IMenuContent> contents = new Dictionary<int, IMenuContent>();
    // Shown contents in the order they were shown; popups are kept apart.
    readonly List<IMenuContent> shownContents = new List<IMenuContent>();
    readonly List<IMenuContent> shownPopups = new List<IMenuContent>();
    readonly Stack<int[]> undoSteps = new Stack<int[]>();
    Dictionary<string, object> configurations;
    bool uiCollidersEnabled = true;

    void Awake()
    {
        Menu = this;
        configurations = (Dictionary<string, object>)Json.Deserialize(Resources.Load<TextAsset>("Menu/MenuConfigurations").text);
    }

    void OnDestroy()
    {
        foreach (IMenuContent content in contents.Values)
        {
            content.Dealloc();
        }
        if (Menu == this) Menu = null;
    }

    #region Contents

    public void RegisterMenuContent(IMenuContent content)
    {
        contents[content.ContentId] = content;
    }

    public T GetMenuContent<T>(int contentId) where T : IMenuContent
    {
        IMenuContent content;
        contents.TryGetValue(contentId, out content);
        return content as T;
    }

    public void ShowContents(params int[] contentIds)
    {
        foreach (int id in contentIds)
        {
            IMenuContent content = GetMenuContent<IMenuContent>(id);
            if (content == null)
            {
                Debug.Log("UIController: no menu content with id " + id);
                continue;
            }
            if (content.IsShown) continue;
            shownContents.Add(content);
            content.Activate();
            if (!uiCollidersEnabled) content.DeactivateInteractions();
        }
    }

    public void HideContents(params int[] contentIds)
    {
        foreach (int id in contentIds)
        {
            IMenuContent content = GetMenuContent<IMenuContent>(id);
            if (content == null || !shownContents.Remove(content)) continue;
            content.Deactivate();
        }
    }

    /// <summary>
    /// Shows the configuration's contents plus the extra ids and hides every other content.
    /// Contents in both sets stay as they are; the others are hidden before the new ones are
    /// shown, so a leaving page's deactivate never undoes what the next page's activate set.
    /// </summary>
    public void ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId confId, params int[] contentIds)
    {
        List<int> ids = new List<int>();
        foreach (object name in (List<object>)configurations[confId.ToString()])
        {
            ids.Add(((string)name).GetHashCode());
        }
        ids.AddRange(contentIds);
        ShowOnly(ids.ToArray());
    }

    /// <summary>
    /// As ShowContentsAndHideAll, after pushing what is shown now as an undo step.
    /// </summary>
    public void ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId confId, params int[] contentIds)
    {
        undoSteps.Push(ShownIds());
        ShowContentsAndHideAll(confId, contentIds);
    }

    /// <summary>
    /// Back: shows again what was shown when the last undo step was pushed.
    /// </summary>
    public void UndoContents()
    {
        if (undoSteps.Count == 0)
        {
            Debug.Log("UIController: nothing to undo");
            return;
        }
        ShowOnly(undoSteps.Pop());
    }

    void ShowOnly(int[] contentIds)
    {
        List<int> keep = new List<int>(contentIds);
        IMenuContent[] shown = shownContents.ToArray();
        for (int i = shown.Length - 1; i >= 0; i--)
        {
            if (!keep.Contains(shown[i].ContentId)) HideContents(shown[i].ContentId);
        }
        ShowContents(contentIds);
    }

    int[] ShownIds()
    {
        return shownContents.ConvertAll(c => c.ContentId).ToArray();
    }

    #endregion

    #region Popups

    public void ShowPopup(int popupId, object param)
    {
        PopupContent popup = GetMenuContent<PopupContent>(popupId);
        if (popup == null)
        {
            Debug.Log("UIController: no popup with id " + popupId);
            return;
        }
        popup.SetParam(param);
        if (popup.IsShown) return;
        GameFXManager.Instance.Play("popupIn");
        shownPopups.Add(popup);
        popup.Activate();
    }

    public void RemovePopup(int popupId)
    {
        IMenuContent popup = GetMenuContent<PopupContent>(popupId);
        if (popup == null || !shownPopups.Remove(popup)) return;
        GameFXManager.Instance.PlayHidePopUp();
        popup.Deactivate();
    }

    #endregion

    #region Input and atlases

    /// <summary>
    /// Input block while the game waits (for the server, an animation): the shown contents are
    /// told to stop and resume their interactions.
    /// </summary>
    public void DisableUIColliders()
    {
        uiCollidersEnabled = false;
        foreach (IMenuContent content in shownContents.ToArray()) content.DeactivateInteractions();
    }

    public void EnableUIColliders()
    {
        uiCollidersEnabled = true;
        foreach (IMenuContent content in shownContents.ToArray()) content.ActivateInteractions();
    }

    public void LoadTextureAtlas(string group)
    {
        AtlasLoader.LoadContent(group, null);
    }

    public void UnLoadTextureAtlas(string group)
    {
        AtlasLoader.UnloadContent(group);
    }

    #endregion
}
