/*
 * Adds nothing to ItemC4A; all behaviour comes from that base class.
 */
using UnityEngine;

public class ItemE7 : ItemC4A {
    
}
