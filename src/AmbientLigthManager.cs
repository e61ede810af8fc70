/*
 * Day runs from dayStartHour inclusive to dayEndHour exclusive, by the local clock: 7:00 to 19:59
 * by default.
 */
using System;
using UnityEngine;

public class AmbientLigthManager : MonoBehaviour {
	public int dayStartHour = 7;
	public int dayEndHour = 20;

	public bool isDaytime()
	{
		int hour = DateTime.Now.Hour;
		return hour >= dayStartHour && hour < dayEndHour;
	}
}
