/*
 * Declares six result values, implicitly numbered zero through five.
 */
using UnityEngine;


public enum MNDialogResult {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}
