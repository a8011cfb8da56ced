using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class NotificationTests
{
	// The notifications the game books with the device's plugin while the test runs: id, span
	// in seconds, message.
	static List<object[]> WatchBookings()
	{
		List<object[]> booked = new List<object[]>();
		EngineHost.AndroidCall += (className, method, args) =>
		{
			if (method == "registerLocalNotification")
			{
				booked.Add(new object[] { args[0], args[1], args[3] });
			}
		};
		return booked;
	}

	// Notifications: when the app goes to the background, the game books the player's reminders
	// (training and match points not yet full, three comebacks, and the entry close of the seed's two
	// open cups) with the device, each one moved into the hours the player receives notifications in
	// (set here to 8:00 to 22:00).
	[Fact]
	public void GoingToTheBackgroundBooksTheRemindersInsideTheReceiveHours()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			List<object[]> booked = WatchBookings();
			SaveDataManager.Data.m_LocalNotificationFlag = LocalNotificationManager.FLAG_ON;
			SaveDataManager.Data.m_LocalNotificationStartHour = 8;
			SaveDataManager.Data.m_LocalNotificationStartMinute = 0;
			SaveDataManager.Data.m_LocalNotificationEndHour = 22;
			SaveDataManager.Data.m_LocalNotificationEndMinute = 0;
			DateTime now = DateTime.Now;

			GameStateManager.Instance.OnApplicationPause(true);

			Assert.Equal(new[] { 100, 101, 102, 103, 104, 122, 123 }, booked.ConvertAll(b => (int)b[0]));
			Assert.StartsWith("Your training points are full.", (string)booked[0][2]);
			// The cups' reminders (122, 123) fall at the seed schedules' end in 2099, past what a
			// booking's seconds hold, so only the others are placed in the hours.
			foreach (object[] booking in booked.GetRange(0, 5))
			{
				DateTime at = now.AddSeconds((int)booking[1]);
				Assert.InRange(at.TimeOfDay, new TimeSpan(7, 59, 55), new TimeSpan(22, 0, 5));
			}
			Assert.InRange((int)booked[2][1], 86400 - 5, 86400 + 15 * 3600);
		}
	}

	// A player who turned notifications off: going to the background books nothing.
	[Fact]
	public void NotificationsTurnedOffBookNothing()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			List<object[]> booked = WatchBookings();
			SaveDataManager.Data.m_LocalNotificationFlag = LocalNotificationManager.FLAG_OFF;

			GameStateManager.Instance.OnApplicationPause(true);

			Assert.Empty(booked);
		}
	}

	// The shift that moves a reminder into the receive window: none inside it, to the window's
	// start from before it, to the next day's start from after it; a window that wraps past
	// midnight is closed only between its end and its start.
	[Fact]
	public void ReminderTimesAreMovedIntoTheReceiveWindow()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			LocalNotificationManager manager = new LocalNotificationManager();
			DateTime day = new DateTime(2024, 5, 10);
			Func<int, int, int, DateTime> at = (h, m, s) => day.AddHours(h).AddMinutes(m).AddSeconds(s);

			// 9:00 to 21:00
			Assert.Equal(TimeSpan.Zero, manager.calcReviseReceiveSpan(at(9, 0, 1), at(21, 0, 0), at(12, 0, 0)));
			Assert.Equal(new TimeSpan(2, 0, 1), manager.calcReviseReceiveSpan(at(9, 0, 1), at(21, 0, 0), at(7, 0, 0)));
			Assert.Equal(new TimeSpan(10, 30, 1), manager.calcReviseReceiveSpan(at(9, 0, 1), at(21, 0, 0), at(22, 30, 0)));
			// 22:00 to 6:00
			Assert.Equal(new TimeSpan(10, 0, 1), manager.calcReviseReceiveSpan(at(22, 0, 1), at(6, 0, 0), at(12, 0, 0)));
			Assert.Equal(TimeSpan.Zero, manager.calcReviseReceiveSpan(at(22, 0, 1), at(6, 0, 0), at(23, 0, 0)));
			Assert.Equal(TimeSpan.Zero, manager.calcReviseReceiveSpan(at(22, 0, 1), at(6, 0, 0), at(3, 0, 0)));
		}
	}
}
