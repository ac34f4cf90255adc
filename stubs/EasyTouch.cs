// Stand-in for EasyTouch (touch input): the host reports the object on which a touch ended.
using System;
using UnityEngine;

public class Gesture
{
    public GameObject pickedObject;
}

public static class EasyTouch
{
    public static event Action<Gesture> On_TouchUp;

    /// <summary>
    /// For the host: a touch that ends on an object, or on empty space (null).
    /// </summary>
    public static void TouchUp(GameObject pickedObject) => On_TouchUp?.Invoke(new Gesture { pickedObject = pickedObject });
}
