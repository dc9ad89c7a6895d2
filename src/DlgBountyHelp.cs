/*
 * Declares a help panel type with no behaviour beyond its DlgPanel base.
 */
using UnityEngine;


public class DlgBountyHelp : DlgPanel
{
}
