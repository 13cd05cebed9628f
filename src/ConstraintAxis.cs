/*
 * Declares three axis values, X, Y and Z, numbered from zero.
 */
using UnityEngine;

public enum ConstraintAxis
{
    X,
    Y,
    Z
}
