/*
 * Marker PropertyAttribute for fields; it holds no data or logic.
 */
using System;
using UnityEngine;


[AttributeUsage(AttributeTargets.Field, Inherited = true)]
public class ReadOnlyAttribute : PropertyAttribute
{ }
