/*
 * Callback delegate signatures and user-profile enums. Most delegates carry a single string
 * message; the two request-response handlers carry a bool saying whether offers are available, the
 * coin-delta handler carries the change as a double with a transaction id, and the error and
 * currency handlers take a RequestError or a SuccessfulCurrencyResponse.
 */
namespace SponsorPay
{
	public delegate void BrandEngageRequestErrorReceivedHandler(string message);

	public delegate void BrandEngageRequestResponseReceivedHandler(bool offersAvailable);

	public delegate void BrandEngageResultHandler(string message);

	public delegate void DeltaOfCoinsResponseReceivedHandler(double deltaOfCoins, string transactionId);

	public delegate void ErrorHandler(RequestError error);

	public delegate void InterstitialRequestErrorReceivedHandler(string message);

	public delegate void InterstitialRequestResponseReceivedHandler(bool offersAvailable);

	public delegate void InterstitialStatusCloseHandler(string closeReason);

	public delegate void InterstitialStatusErrorHandler(string message);

	public delegate void NativeExceptionHandler(string message);

	public delegate void OfferWallResultHandler(string message);

	public enum SPUserConnection
	{
		wifi,
		three_g
	}

	/// <summary>
	/// other is 0 and none is 1, so a default zero value reads as other, not none.
	/// </summary>
	public enum SPUserEducation
	{
		other,
		none,
		high_school,
		in_college,
		some_college,
		associates,
		bachelors,
		masters,
		doctorate
	}

	public enum SPUserEthnicity
	{
		asian,
		black,
		hispanic,
		indian,
		middle_eastern,
		native_american,
		pacific_islander,
		white,
		other
	}

	public enum SPUserGender
	{
		male,
		female,
		other
	}

	public enum SPUserMaritalStatus
	{
		single,
		relationship,
		married,
		divorced,
		engaged
	}

	public enum SPUserSexualOrientation
	{
		straight,
		bisexual,
		gay,
		unknown
	}

	public delegate void SuccessfulCurrencyResponseReceivedHandler(SuccessfulCurrencyResponse response);
}
