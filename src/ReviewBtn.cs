/*
 * Banner whose press only hides the banners, since its WhatToDo is empty.
 */
using UnityEngine;

public class ReviewBtn : UIBannerMovement {
	public override void WhatToDo () {

	}
}
