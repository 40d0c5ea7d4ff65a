using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the game's UI panels by prefab name and keeps which are open.
/// </summary>
public class UIPanelManager
{
	private static UIPanelManager _instance;

	public List<string> mOpenPanels = new List<string>();

	public static UIPanelManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new UIPanelManager();
			}
			return _instance;
		}
	}

	public void OpenUI(string panelName)
	{
		mOpenPanels.Add(panelName);
		Debug.Log("OpenUI:" + panelName);
	}
}
