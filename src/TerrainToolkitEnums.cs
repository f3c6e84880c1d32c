/*
 * Defines an empty MonoBehaviour and a serializable three-member feature-type enum.
 */
using System;
using UnityEngine;

[Serializable]
public class TerrainToolkitEnums : MonoBehaviour
{
    public void Main()
    {
    }
}

[Serializable]
public enum FeatureType
{
    Mountains = 0,
    Hills = 1,
    Plateaus = 2
}
