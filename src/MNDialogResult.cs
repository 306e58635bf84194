/*
 * Lists the outcomes a dialog can report back to its caller.
 */
using UnityEngine;

public enum MNDialogResult {YES, NO, RATED, REMIND, DECLINED, CLOSED}
