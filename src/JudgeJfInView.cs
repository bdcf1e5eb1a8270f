/*
 * Component that adds nothing to ComponentBase; JudgeIfInViewCtrl takes it as its item type.
 */
using UnityEngine;

public class JudgeJfInView : ComponentBase {

}
