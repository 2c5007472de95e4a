/*
 * Specializes CbaseParam for OrbData; adds no members of its own.
 */
using UnityEngine;
using elrinex.entity;

public class CgemParam : CbaseParam<OrbData>
{
}
