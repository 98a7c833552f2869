using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one view object per group (the parent's name, e.g. "UI" or "Over") and hides the group's
/// previous one.
/// </summary>
public class ViewController : MonoBehaviour
{
	private static readonly Dictionary<string, List<ViewItemBehaviour>> _views = new Dictionary<string, List<ViewItemBehaviour>>();
	private static readonly Dictionary<string, string> _currentPaths = new Dictionary<string, string>();

	/// <summary>
	/// Views shown when the scene starts.
	/// </summary>
	[SerializeField] private List<string> _startViews = new List<string>();

	private void Start()
	{
		foreach (string path in _startViews)
		{
			ShowViewItem(path);
		}
	}

	public static void Register(ViewItemBehaviour view)
	{
		Transform parent = view.transform.parent;
		string path = (parent != null ? parent.name + "/" : "") + view.gameObject.name;
		List<ViewItemBehaviour> views = GetViews(path);
		if (!views.Contains(view))
		{
			views.Add(view);
		}
	}

	public static void ShowViewItem(string path)
	{
		string group = path.Split('/')[0];
		if (_currentPaths.TryGetValue(group, out string current) && current != path)
		{
			foreach (ViewItemBehaviour view in GetViews(current))
			{
				view.OnHide();
				JackUtils.ControllActive(view.gameObject, false);
			}
		}
		_currentPaths[group] = path;
		foreach (ViewItemBehaviour view in GetViews(path))
		{
			JackUtils.ControllActive(view.gameObject, true);
			view.OnShow();
		}
	}

	/// <summary>
	/// For buttons, whose editor OnClick cannot call a static method.
	/// </summary>
	public void Show(string path)
	{
		ShowViewItem(path);
	}

	/// <summary>
	/// The path's live views; views destroyed with an earlier scene are dropped.
	/// </summary>
	private static List<ViewItemBehaviour> GetViews(string path)
	{
		if (!_views.TryGetValue(path, out List<ViewItemBehaviour> views))
		{
			views = new List<ViewItemBehaviour>();
			_views.Add(path, views);
		}
		views.RemoveAll(view => view == null);
		return views;
	}
}
