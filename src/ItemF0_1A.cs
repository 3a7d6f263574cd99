/*
 * Adds nothing to ItemD7A; all behaviour comes from that base class.
 */
using UnityEngine;

public class ItemF0_1A : ItemD7A
{
}
