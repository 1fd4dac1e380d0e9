namespace FyberPlugin
{
	/// <summary>
	/// Targeting values for the Fyber SDK. Renaming a member changes its ToString text.
	/// </summary>
	public enum UserConnection {
		wifi,
		three_g,
	};
	
	public enum UserEducation {
		other,
		none,
		high_school,
		in_college,
		some_college,
		associates,
		bachelors,
		masters,
		doctorate,
	};
	
	public enum UserEthnicity {
		asian,
		black,
		hispanic,
		indian,
		middle_eastern,
		native_american,
		pacific_islander,
		white,
		other,
	};
	
	public enum UserGender {
		male,
		female,
		other,
	};

	/// <summary>
	/// This enum is used to specify the user's marital status for targeting.
	/// </summary>
	public enum UserMaritalStatus {
		single,
		relationship,
		married,
		divorced,
		engaged,
	};
	
	/// <summary>
	/// This enum is used to specify the user's sexual orientation for targeting.
	/// </summary>
	public enum UserSexualOrientation {
		straight,
		bisexual,
		gay,
		unknown,
	};
}
