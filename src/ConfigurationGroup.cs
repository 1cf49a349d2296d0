/*
 * Serializable titled group holding a panel texture and its configurable actions, with a hidden
 * localized title.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigurationGroup
{
	public string Title;

	[HideInInspector]
	public string LocalizeTitle;

	public Texture panelGraphics;

	public ConfigurationGroupAction[] actions;
}
