/*
 * Serializable action entry with a title and category ID, plus a hidden localized title and
 * descriptions.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigurationGroupAction
{
	public string ActionTitle;

	public int ActionCategoryID;

	[HideInInspector]
	public string localizedTitle;

	[HideInInspector]
	public ActionDescription[] actions;
}
