/*
 * Declares CtitleCheck, a CflowBase subclass with an empty body.
 */
using UnityEngine;


public class CtitleCheck : CflowBase
{
	// 中身は使ってない
}
