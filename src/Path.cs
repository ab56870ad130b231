/*
 * Stores an ordered, inspector-edited list of waypoint transforms and the options for drawing it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Path : MonoBehaviour
{
    [SerializeField] private bool alwaysDrawPath;
    [SerializeField] private bool drawAsLoop;
    [SerializeField] private bool drawNumbers;

    public List<Transform> waypoints = new List<Transform>();

    [SerializeField] private Color debugColour = Color.white;
}
