// Stand-in for the Unity editor (UnityEditor): the inspector calls print "label: value", and the host may answer one control by its label.
using System;
using UnityEngine;

namespace UnityEditor
{
	[AttributeUsage(AttributeTargets.Class)]
	public class CustomEditor : Attribute
	{
		public Type inspectedType;
		public CustomEditor(Type inspectedType) { this.inspectedType = inspectedType; }
	}

	public class Editor : UnityEngine.Object
	{
		public UnityEngine.Object target;
		public int repaints;
		public virtual bool HasPreviewGUI() { return false; }
		public void Repaint() { repaints++; }
		public virtual void OnInspectorGUI() { }
	}

	public static class EditorUtility
	{
		public static UnityEngine.Object dirty;
		public static void SetDirty(UnityEngine.Object target) { dirty = target; }
	}

	public static class EditorGUILayout
	{
		// the host's answer to the control of that label, used once
		public static string answerLabel, answerValue;

		static string Field(string label, object value)
		{
			string text = value.ToString();
			if (answerLabel != null && label.Trim() == answerLabel)
			{
				text = answerValue;
				answerLabel = null;
			}
			Debug.Log(label.Trim() + ": " + text);
			return text;
		}

		public static void LabelField(string label) { Debug.Log(label.Trim()); }
		public static Enum EnumPopup(string label, Enum selected) { return (Enum)Enum.Parse(selected.GetType(), Field(label, selected), true); }
		public static float FloatField(string label, float value) { return float.Parse(Field(label, value), System.Globalization.CultureInfo.InvariantCulture); }
		public static bool Toggle(string label, bool value) { return bool.Parse(Field(label, value)); }
	}
}
