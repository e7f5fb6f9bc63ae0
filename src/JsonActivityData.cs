/*
 * Holds an ActivityData payload together with an integer code value.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

public class JsonActivityData
{
    public ActivityData data;
    public Int32 code;
}
