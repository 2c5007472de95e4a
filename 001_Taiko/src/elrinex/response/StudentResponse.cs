using System;
using System.Collections.Generic;
using elrinex.entity;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the student, costume-gift and gift requests.
	/// </summary>
	[Serializable]
	public class StudentResponse : ResponseBase
	{
		public List<StudentData> studentData;	// students the player owns
		public List<GiftData> giftData;	// gifts the player owns
	}
}
