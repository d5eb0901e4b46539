/*
 * Slides a music panel open or closed. Both fill images animate over 0.75 s while the button moves
 * by translation_distance and swaps its arrow sprite. in_process blocks new calls until the bottom
 * fill completes, so an open and a close never overlap.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MusicByAnimation : MonoBehaviour {
	public Transform button;
	public Image upper;
	public Image bottom;
	public Image button_image;
	public float translation_distance;
	public Sprite to_right;
	public Sprite to_left;
	private bool opened;
	private bool in_process;

	public void Open()
	{
		if (in_process)
			return;
		opened = true;
		in_process = true;

		upper.DOFillAmount(1f, 0.75f);
		bottom.DOFillAmount(1f, 0.75f).OnComplete(()=>{in_process = false;});

		button_image.sprite = to_left;
		// The move is relative to the current position, and blocking calls while one runs keeps
		// the button from drifting. The 0.55 s slide also ends before the 0.75 s fill releases the
		// lock.
		button.DOLocalMoveX(button.localPosition.x + translation_distance, 0.55f);
	}

	public void Close()
	{
		if (in_process)
			return;
		opened = false;
		in_process = true;

		upper.DOFillAmount(0f, 0.75f);
		bottom.DOFillAmount(0f, 0.75f).OnComplete(()=>{in_process = false;});

		button_image.sprite = to_right;
		button.DOLocalMoveX(button.localPosition.x - translation_distance, 0.55f);
	}

	public void OpenOrClose()
	{
		if (opened)
			Close();
		else 
			Open();
	}


}
