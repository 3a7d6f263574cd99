/*
 * Pairs a Vector3 position with a DialogUI.Direction for placing a dialog.
 */
using UnityEngine;

public struct DialogParam
{
    public Vector3 position;
    public DialogUI.Direction direction;
} ;
