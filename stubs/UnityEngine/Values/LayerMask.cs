// Unity engine stand-in: LayerMask, as the engine defines it.
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        private int m_Mask;

        // Layer names by number; the engine's built-in layers, and user layers (8..31) once named.
        private static readonly string[] s_LayerNames = CreateBuiltinNames();

        private static string[] CreateBuiltinNames()
        {
            string[] names = new string[32];
            for (int i = 0; i < names.Length; i++)
                names[i] = "";
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            return names;
        }

        private static bool IsBuiltin(int layer)
        {
            return layer == 0 || layer == 1 || layer == 2 || layer == 4 || layer == 5;
        }

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }

        // The layer with that name, or -1 when no layer has it.
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
                return -1;
            for (int i = 0; i < s_LayerNames.Length; i++)
                if (s_LayerNames[i] == layerName)
                    return i;
            return -1;
        }

        // Stand-in's own: the host names a user layer (the engine takes these from the project settings).
        public static void SetLayerName(int layer, string name)
        {
            if (layer < 0 || layer >= s_LayerNames.Length)
                throw new ArgumentOutOfRangeException("layer", "Layers are numbered 0 to 31.");
            if (IsBuiltin(layer))
                throw new ArgumentException("Layer " + layer + " is a built-in layer and keeps its name.", "layer");
            s_LayerNames[layer] = name ?? "";
        }
    }
}
