/*
 * Upper frame that adds nothing to its base menu class.
 */
using UnityEngine;

public class CguiPchFrmUpper : CguiMenuBase {

}
