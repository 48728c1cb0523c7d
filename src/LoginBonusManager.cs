/*
 * Grants login bonuses once per login day. The day count comes from comparing the dates of now and
 * the last update, both shifted by 5 hours. Absence, consecutive and cumulative bonuses are each
 * looked up in settings, added to countable items and announced in queued dialogs. The last-login
 * time is saved when a new day begins or a bonus was given.
 */
using JetBrains.Annotations;
using UnityEngine;
using System;
using System.Collections.Generic;

public class LoginBonusManager : MonoBehaviour
{
	public static readonly ComponentFinderWithTag<LoginBonusManager> finder = new ComponentFinderWithTag<LoginBonusManager>("LoginBonusManager");

	public bool isDialogShowing {
		get {
			// Uses Unity's object-to-bool check: true once a bonus dialog's setup has run and that
			// dialog still exists.
			return _loginBonusDialog;
		}
	}

	private static LoginBonusSettings loginBonusSettings {
		get {
			return AppSettingsManager.cachedSettings.loginBonusSettings;
		}
	}
	
	private static DialogManager dialogManager {
		get {
			return DialogManager.finder.cached;
		}
	}

	private static ICountableItemsData countableItemsData {
		get {
			return DataFinder.Cached<ICountableItemsData>();
		}
	}
	
	private ILoginBonusData loginBonusData {
		get {
			return DataFinder.Cached<ILoginBonusData>();
		}
	}

	private LoginBonusDialog _loginBonusDialog;

	/// <summary>
	/// 로그인 보너스 확인.
	/// </summary>
	/// <returns>
	/// 로그인 보너스를 받았으면 `true'를, 받을 게 없으면 `false'를 반환.
	/// </returns>
	public bool CheckLoginBonus()
	{
		var now = DateTime.UtcNow;

		// 하루의 기준시간을 0시가 아닌 5시로 변경
		var interval = TimeSpan.FromHours(5);
		
		// 지난 로그인이 언제인지 계산
		int daysElapsed;
		if (loginBonusData.lastUpdatedAt != null)
		{
			// 날짜의 연월일만 비교하여 경과한 시간을 계산
			var timeSpan = ToYearMonthDay(now + interval) - 
				ToYearMonthDay(loginBonusData.lastUpdatedAt.Value + interval);
			// Both sides are whole dates, so the span is whole days; it is negative if now is
			// earlier than the stored time.
			daysElapsed = Mathf.FloorToInt((float) timeSpan.TotalDays);
			Debug.Log(string.Format("{0} days elapsed since last login (actually {1} hours).",
				daysElapsed, (now - loginBonusData.lastUpdatedAt.Value).TotalHours.ToString("F2")), this);
		}
		else
		{
			// 지난 로그인 시간이 없는 첫 로그인
			daysElapsed = 0;
			Debug.Log("This is first login!", this);
		}
				
		bool bonusReceived = false;
		
		// 장기 미접속자 보너스
		Dictionary<string, int> absenceBonus = loginBonusSettings.GetAbsenceBonus(daysElapsed);
		// Asked for every login, including daysElapsed 0; an empty result means no absence bonus.
		if (absenceBonus.Count > 0)
		{
			ReceiveBonus(absenceBonus);
			bonusReceived = true;
			string message = loginBonusSettings.FormatAbsenceBonus(daysElapsed);
			dialogManager.QueueDialog<LoginBonusDialog>(null, dialog => {
				_loginBonusDialog = dialog;
				dialog.message.text = message;
			});
		}

		// 연속 로그인 보니스
		if (loginBonusData.lastUpdatedAt == null || daysElapsed == 1)
		{
			loginBonusData.continuousLoginDays++;
			Dictionary<string, int> consecutiveBonus = 
				loginBonusSettings.GetConsecutiveBonus(loginBonusData.continuousLoginDays);
			if (consecutiveBonus.Count > 0)
			{
				ReceiveBonus(consecutiveBonus);
				bonusReceived = true;
				string message = loginBonusSettings.FormatConsecutiveBonus(loginBonusData.continuousLoginDays);
				dialogManager.QueueDialog<LoginBonusDialog>(null, dialog => {
					_loginBonusDialog = dialog;
					dialog.message.text = message;
				});
			}
		}
		else if (daysElapsed >= 2)
		{
			loginBonusData.continuousLoginDays = 0;
		}

		// 누적 로그인 보너스
		if (loginBonusData.lastUpdatedAt == null || daysElapsed >= 1)
		{
			// The total grows only on the first login or a new day, never twice on the same day.
			loginBonusData.totalLoginDays++;
			Dictionary<string, int> cumulativeBonus =
				loginBonusSettings.GetCumulativeBonus(loginBonusData.totalLoginDays);
			if (cumulativeBonus.Count > 0)
			{
				ReceiveBonus(cumulativeBonus);
				bonusReceived = true;
				string message = loginBonusSettings.FormatCumulativeBonus(loginBonusData.totalLoginDays);
				dialogManager.QueueDialog<LoginBonusDialog>(null, dialog => {
					_loginBonusDialog = dialog;
					dialog.message.text = message;
				});
			}
		}

		// The last-login time is stored on each new login day, so a later launch on the same day
		// counts nothing again.
		if (bonusReceived || daysElapsed >= 1 || loginBonusData.lastUpdatedAt == null)
		{
			loginBonusData.lastUpdatedAt = now;
			SaveManager.finder.cached.Save();
		}

		return bonusReceived;
	}

	[System.Diagnostics.Contracts.Pure]
	private static DateTime ToYearMonthDay(DateTime date)
	{
		return new DateTime(date.Year, date.Month, date.Day);
	}
	
	/// <param name="bonus">항목:수량 형태의 사전</param>
	private void ReceiveBonus(Dictionary<string, int> bonus)
	{
		// Each key is a countable item id, and its value is the amount acquired.
		foreach (var itemAndCount in bonus)
		{
			CountableItem item = countableItemsData.GetItem(itemAndCount.Key);
			item.Acquire(itemAndCount.Value);
		}
	}
}
