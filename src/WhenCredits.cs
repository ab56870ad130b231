/*
 * A StateMachineBehaviour with no overrides, so it adds nothing to an animator state.
 */
using TMPro;
using UnityEngine;

public class WhenCredits : StateMachineBehaviour
{
}
