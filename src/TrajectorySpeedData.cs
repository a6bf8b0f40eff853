/*
 * Static string-keyed dictionary of float arrays, null until assigned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TrajectorySpeedData
{
    public static Dictionary<String, float[]> objectList;
}
