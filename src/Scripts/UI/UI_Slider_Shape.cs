/*
 * Treats the slider as the pool of unspent shape points and moves points between it and the shape
 * element highlighted in the scroll view. Pressing starts an adjustment and stores a baseline.
 * Each slide moves the difference into or out of the shape and reports it to the shape customiser.
 * Releasing commits through FinishedAdjustingShapeValue and, when the slider and the customiser's
 * remaining points differ, steps the slider towards the remaining value in a coroutine. The
 * increase and decrease flags decide which slider direction is accepted, and a warning animation
 * plays when a shape is full.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

public class UI_Slider_Shape : UI_Slider
{

	public MainLabController_v2 mainLabController;
	public ShapeCustomiser shapeCustomiser;
	public UI_ScrollView scrollView;
	public Animator warningAnimator;

	private UI_Element_Shape _currentShapeElement;
	private UI_Element_Shape[] _shapeElements;

	public bool tutorialMode;

	private bool _adjustingShape;
	private float _maxShapeAmount;
	private float _currentSliderValue;
	private float _lastValidSliderValue;
	private float _valueDifference;
	public bool _allowShapeIncrease;
	public bool _allowShapeDecrease;
	private bool _overPumped;
	private bool _underPumped;
	private bool _showWarning;
	private Job _moveToTargetShapePoints;

	private void Awake()
	{
		slider.maxValue = shapeCustomiser.maxShapePoints;

		// Kept parallel to scrollView.elements so that scrollView.highlightedElement indexes it
		// directly.
		_shapeElements = new UI_Element_Shape[scrollView.elements.Count];

		int v = 69;

		for (int i = 0; i < scrollView.elements.Count; i++)
		{
			_shapeElements[i] = scrollView.elements[i].GetComponent<UI_Element_Shape>();
			// IDs count down from 69 in list order, so three elements get 69, 68 and 67.
			_shapeElements[i].shapeID = v;
			v -= 1;
		}

		for (int i = 0; i < _shapeElements.Length; i++)
		{
			if (mainLabController.cblManager.playerInfo.unlockedItemData.shapes.Contains(_shapeElements[i].shapeID))
			{
				_shapeElements[i].UnlockElement();
			}
			else
			{
				_shapeElements[i].LockElement();
			}
			// Club membership unlocks every element, overriding the unlocked list.
			if(mainLabController.cblManager.playerInfo.inClub)
			{
				_shapeElements[i].UnlockElement();
			}
		}
	}

	public void OnEnable()
	{
		shapeCustomiser.UpdateTotal();
		slider.value = shapeCustomiser.remainingShapePointsAvailable;
		_currentSliderValue = slider.value;

		int j = 0;
		// Base shapes fill the elements in reverse: with three elements, element 2 takes
		// baseShapes[0] and element 0 takes baseShapes[2]. Fill shows value / 100, so shape values
		// run from 0 to 100.
		for (int i = _shapeElements.Length-1; i > -1; i--)
		{
			_shapeElements[i].shapeValue = shapeCustomiser.baseShapes[j].scrollBarValue;
			_shapeElements[i].fillImage.fillAmount = shapeCustomiser.baseShapes[j].scrollBarValue / 100f;

			j += 1;
		}
	}

	public void SlidingShapeSlider()
	{
		if (_adjustingShape)
		{
			_currentSliderValue = slider.value;
			_currentShapeElement = _shapeElements[scrollView.highlightedElement];

			// A lower slider means points leave the pool and go into the shape.
			if (_currentSliderValue < _lastValidSliderValue)
			{
				if (_allowShapeIncrease && !_currentShapeElement.locked && !_currentShapeElement.disabled)
				{
					// The difference is negative here, so subtracting it raises the shape. Going
					// from last 50 to now 45 gives a difference of -5, and the shape gains 5.
					_valueDifference = _currentSliderValue - _lastValidSliderValue;
					_lastValidSliderValue = _currentSliderValue;

					_currentShapeElement.shapeValue -= _valueDifference;

					_currentShapeElement.fillImage.fillAmount = _currentShapeElement.shapeValue / 100f;

					if (_currentShapeElement.shapeValue > 100f)
					{
						_currentShapeElement.shapeValue = 100;
					}

					// The customiser receives the value truncated to a whole number.
					shapeCustomiser.UpdateShapeValue(_currentShapeElement.shapeID, (int)_currentShapeElement.shapeValue);
				}
				else
				{
					// When the shape cannot grow, the slider snaps back to the last accepted value
					// and the shape-full sound plays.
					slider.interactable = false;
					slider.value = _lastValidSliderValue;
					slider.interactable = true;

					mainLabController.cblManager.audioController.PlaySpliceOMaticShapeFull();
				}
			}

			if (_currentSliderValue > _lastValidSliderValue)
			{
				if (_allowShapeDecrease && !_currentShapeElement.locked && !_currentShapeElement.disabled)
				{
					// The difference is positive here, so the shape loses it: going from last 45
					// to now 52 takes 7 from the shape.
					_valueDifference = _currentSliderValue - _lastValidSliderValue;
					_lastValidSliderValue = _currentSliderValue;
					_currentShapeElement.shapeValue -= _valueDifference;

					_currentShapeElement.fillImage.fillAmount = _currentShapeElement.shapeValue / 100f;

					if (_currentShapeElement.shapeValue < 0)
					{
						_currentShapeElement.shapeValue = 0;
					}

					shapeCustomiser.UpdateShapeValue(_currentShapeElement.shapeID, (int)_currentShapeElement.shapeValue);
				}

				else
				{
					slider.value = _lastValidSliderValue;
				}
			}

			// Recomputes both flags from the new shape value for the next slide event.
			CheckIncreaseDecrease();
		}
    }

	public void CheckIncreaseDecrease()
	{
		// Decrease is allowed while the shape holds any points. Increase stops at 100, which also
		// shows the warning. It also stops whenever the customiser reports no remaining points;
		// that check runs last, so it overrides the branch above it.
		if (_currentShapeElement.shapeValue <= 0)
		{
			_allowShapeDecrease = false;
		}

		else
		{
			_allowShapeDecrease = true;
		}

		if (_currentShapeElement.shapeValue >= 100)
		{
			EnableWarningAnimation();
			_allowShapeIncrease = false;
		}

		else if (shapeCustomiser.remainingShapePointsAvailable > 0)
		{
			_allowShapeIncrease = true;
			DisableWarningAnimation();
		}

        if (shapeCustomiser.remainingShapePointsAvailable <= 0)
        {
            _allowShapeIncrease = false;
        }
	}

	/// <summary>
	/// Only the first press initialises, recording the slider as the baseline. The InjectStart call
	/// here is paired with InjectEnd on release.
	/// </summary>
	public void OnPointerDownShapeSlider()
	{
		if (tutorialMode)
		{
			mainLabController.customisationTutorial.ShapeGooPointerDown();
		}
		if (!_adjustingShape)
		{
			_valueDifference = 0;
			_currentShapeElement = _shapeElements[scrollView.highlightedElement];
            _adjustingShape = true;
			_lastValidSliderValue = slider.value;
            mainLabController.labCamController.InjectStart();
        }
	}

	public void OnPointerUpShapeSlider()
	{
		_currentShapeElement = _shapeElements[scrollView.highlightedElement];
		shapeCustomiser.FinishedAdjustingShapeValue();
		_adjustingShape = false;

		// Only one of these two checks can be true, so at most one stepping job starts per
		// release.
		if (slider.value < shapeCustomiser.remainingShapePointsAvailable)
		{
			_moveToTargetShapePoints = new Job(MoveToTargetShapePoints(), true);
		}

		if (slider.value > shapeCustomiser.remainingShapePointsAvailable)
		{
			_moveToTargetShapePoints = new Job(MoveToTargetShapePoints(), true);
		}

		_valueDifference = _currentSliderValue - _lastValidSliderValue;

		DisableWarningAnimation();

        mainLabController.labCamController.InjectEnd();

		if (tutorialMode)
		{
			mainLabController.customisationTutorial.ShapeGooPointerUp();
		}
	}

	/// <summary>
	/// The direction is fixed once at the start. The slider then moves 14 per step with a 0.0025
	/// second wait, and when a step reaches or passes the target, the flag is cleared and the job
	/// is killed. For example, a slider at 10 with a target of 30 steps to 24 and then 38.
	/// </summary>
	private IEnumerator MoveToTargetShapePoints()
	{
		slider.interactable = false;

		if (slider.value < shapeCustomiser.remainingShapePointsAvailable)
		{
			_underPumped = false;
			_overPumped = true;
		}

		if (slider.value > shapeCustomiser.remainingShapePointsAvailable)
		{
			_overPumped = false;
			_underPumped = true;
		}


		while (slider.value != shapeCustomiser.remainingShapePointsAvailable)
		{
			if (_overPumped)
			{
				if (slider.value < shapeCustomiser.remainingShapePointsAvailable)
				{
					slider.value += 14;
					yield return new WaitForSeconds(0.0025f);
				}

				else
				{
					_overPumped = false;
					_moveToTargetShapePoints.kill();
				}
			}

			if (_underPumped)
			{
				if (slider.value > shapeCustomiser.remainingShapePointsAvailable)
				{
					slider.value -= 14;
					yield return new WaitForSeconds(0.0025f);
				}

				else
				{
					_underPumped = false;
					_moveToTargetShapePoints.kill();
				}
			}
			slider.interactable = true;
			yield return null;
		}
	}

	private void EnableWarningAnimation()
	{
		// Only shows while the last difference is below 1, which includes every increase, because
		// those differences are negative.
		if (!_showWarning && (_valueDifference < 1))
		{
			_showWarning = true;
			warningAnimator.SetBool("Warning", true);
		}
	}

	private void DisableWarningAnimation()
	{
		if (_showWarning)
		{
			_showWarning = false;
			warningAnimator.SetBool("Warning", false);
		}
	}

	public void OnButtonClickResetButton()
    {
        mainLabController.cblManager.audioController.PlayButtonDoublePositive();

        // Every base shape and every element is zeroed and the slider is set to the maximum, so
        // all points return to the pool.
        for (int i = 0; i < shapeCustomiser.baseShapes.Length; i++)
		{
			shapeCustomiser.UpdateShapeValue(i, 0);
		}

		for (int i = 0; i < _shapeElements.Length; i++)
		{
			_shapeElements[i].shapeValue = 0;
			_shapeElements[i].fillImage.fillAmount = 0;
		}

		slider.value = shapeCustomiser.maxShapePoints;

		shapeCustomiser.FinishedAdjustingShapeValue();
	}

	public void OnClickShapePointsBlocker()
	{
		// Restores the slider to the value last read in OnEnable or while sliding.
		slider.value = _currentSliderValue;
	}
}
