/*
 * Declares an empty class that holds no values or members.
 */
using UnityEngine;

public class EditorValues {
}
