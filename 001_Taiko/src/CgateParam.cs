/*
 * Specializes CbaseParam for GateData; adds no members of its own.
 */
using UnityEngine;
using elrinex.entity;

public class CgateParam : CbaseParam<GateData>
{
}
