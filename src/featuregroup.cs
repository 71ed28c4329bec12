/*
 * Serializable pair linking a feature category to a scene Transform.
 */
using UnityEngine;

[System.Serializable]
public class featuregroup
{
    public featurecategory category;
    public Transform feat;
}
