/*
 * Plain holder of a 2D minimum and maximum, both starting at zero.
 */
using UnityEngine;

class Boundary {
    public Vector2 min = Vector2.zero;
    public Vector2 max = Vector2.zero;
}
