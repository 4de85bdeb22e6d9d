/*
 * Holds a title and description text set on this component.
 */
using UnityEngine;

public class Objective : MonoBehaviour {

    public string Title;
    public string Description; 
}
