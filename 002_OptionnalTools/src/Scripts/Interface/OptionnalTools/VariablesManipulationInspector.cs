#if UNITY_EDITOR
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(VariablesManipulationInterface))]
public class VariablesManipulationInspector : Editor
{
    public void OnEnable()
    {
        HasPreviewGUI();
        Repaint();
    }

    public override void OnInspectorGUI()
    {
        VariablesManipulationInterface script = target as VariablesManipulationInterface;

		/** Background **/
		EditorGUILayout.LabelField("Background");
		script.backgroundType = (VariablesManipulationInterface.backgroundTypes)EditorGUILayout.EnumPopup("        Type de fond", script.backgroundType);
        if (script.backgroundType == VariablesManipulationInterface.backgroundTypes.Grid)
        	script.interval = EditorGUILayout.FloatField("        Intervale", script.interval);

        /** Light **/
        EditorGUILayout.LabelField("Light");
        script.shadows = EditorGUILayout.Toggle("        Ombres", script.shadows);

        /** Viewpoint **/
        script.viewPointType = (VariablesManipulationInterface.viewPointTypes)EditorGUILayout.EnumPopup("ViewPoint", script.viewPointType);
        
        /** Type d'avatar **/
        EditorGUILayout.LabelField("Avatar");
        script.avatarType = (VariablesManipulationInterface.avatarTypes)EditorGUILayout.EnumPopup("        Type d'avatar", script.avatarType);

        /** Selection **/
        EditorGUILayout.LabelField("Selection");
        script.selectionType = (VariablesManipulationInterface.selectionTypes)EditorGUILayout.EnumPopup("        Type de sélection", script.selectionType);
        if (script.selectionType == VariablesManipulationInterface.selectionTypes.Raycasting)
        	script.withLigthRay = EditorGUILayout.Toggle("        Light ray", script.withLigthRay);

        /** Object Attachement **/
        EditorGUILayout.LabelField("Object attachement");
        if (script.selectionType == VariablesManipulationInterface.selectionTypes.Raycasting)
        {
            script.objectAttachement = VariablesManipulationInterface.objectAttachements.AttachToHand;
            EditorGUILayout.LabelField("                                AttachToHand");
        }
        else
            script.objectAttachement = (VariablesManipulationInterface.objectAttachements)EditorGUILayout.EnumPopup(" ", script.objectAttachement);
        script.objectAttachementType = (VariablesManipulationInterface.autoOrControlled)EditorGUILayout.EnumPopup(" ", script.objectAttachementType);

        /** Object Orientation **/
        EditorGUILayout.LabelField("Object orientation");
        script.objectOrientation = (VariablesManipulationInterface.objectOrientations)EditorGUILayout.EnumPopup(" ", script.objectOrientation);
        script.finalOrientation = EditorGUILayout.Toggle("        Final orientation", script.finalOrientation);

        /** Object perception **/
        EditorGUILayout.LabelField("Object perception during manipulation");
        script.objectPerceptionDuringManipulation = (VariablesManipulationInterface.objectPerceptionDuringManipulations)EditorGUILayout.EnumPopup(" ", script.objectPerceptionDuringManipulation);

        /** Release **/
        EditorGUILayout.LabelField("Release");
        script.release = (VariablesManipulationInterface.releases)EditorGUILayout.EnumPopup(" ", script.release);
        if (script.release == VariablesManipulationInterface.releases.Auto)
        	script.autoRelease = (VariablesManipulationInterface.autoReleases)EditorGUILayout.EnumPopup(" ", script.autoRelease);
        else if (script.release == VariablesManipulationInterface.releases.Controlled)
        	script.controlledRelease = (VariablesManipulationInterface.controlledReleases)EditorGUILayout.EnumPopup(" ", script.controlledRelease);
        else if (script.release == VariablesManipulationInterface.releases.Naturalistic)
        	script.naturalisticRelease = (VariablesManipulationInterface.naturalisticReleases)EditorGUILayout.EnumPopup(" ", script.naturalisticRelease);

        /** Interacteurs **/
        EditorGUILayout.LabelField("Interacteurs");
        script.razerHydra = EditorGUILayout.Toggle("        Razer Hydra", script.razerHydra);
        script.leapMotion = EditorGUILayout.Toggle("        Leap Motion", script.leapMotion);
        script.optitrack = EditorGUILayout.Toggle("        Optitrack", script.optitrack);



        EditorUtility.SetDirty(target);
    }
}
#endif
