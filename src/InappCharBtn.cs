/*
 * Banner whose press only hides the banners, since its WhatToDo is empty.
 */
using UnityEngine;

public class InappCharBtn : UIBannerMovement {
	public override void WhatToDo () {

	}
}
