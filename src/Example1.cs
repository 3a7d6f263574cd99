/*
 * An empty BaseObject subclass that adds no members of its own.
 */
using UnityEngine;

public class Example1 : BaseObject
{
}
