/*
 * Checks email, NumPoliceAssurance and Immatriculation strings against regexes built once by the
 * static field initializers. Each check is a whole-string match, and a null input makes IsMatch
 * throw.
 */
using System.Text.RegularExpressions;

namespace IxraTia
{
	public static class Validator
	{
		static Regex ValidEmailRegex = CreateValidEmailRegex();
		static Regex ValidNumPoliceAssuranceRegex = CreateValidNumPoliceAssuranceRegex();
		static Regex ValidImmatriculationRegex = CreateValidImmatriculationRegex();

		/// <summary>
		///   Takes in a string and validates the string against a regular expression for email addresses.
		/// </summary>
		static Regex CreateValidEmailRegex()
		{
			string validEmailPattern = @"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|"
				+ @"([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)"
				+ @"@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$";

			return new Regex(validEmailPattern, RegexOptions.IgnoreCase);
		}

		internal static bool EmailIsValid(string emailAddress)
		{
			bool isValid = ValidEmailRegex.IsMatch(emailAddress);
			return isValid;
		}

		static Regex CreateValidNumPoliceAssuranceRegex()
		{
			// One or more letters or digits in any case: AB12 matches, while AB-12 and the empty
			// string fail.
			string validNumPoliceAssurancePattern = @"^[A-Z0-9]+$";

			return new Regex(validNumPoliceAssurancePattern, RegexOptions.IgnoreCase);
		}

		internal static bool NumPoliceAssuranceIsValid(string numeroPoliceAssurance)
		{
			bool isValid = ValidNumPoliceAssuranceRegex.IsMatch(numeroPoliceAssurance);
			return isValid;
		}

		static Regex CreateValidImmatriculationRegex()
		{
			string validImmatriculationPattern = 
						@"^(?:[A-Z]{2}-[0-9]{3}-[A-Z]{2}|[A-Z]{2}[0-9]{2}[A-Z]{1}|[A-Z]{1}[0-9]{2}[A-Z]{1}|[A-Z]{2}[0-9]{3}[A-Z]{1}|[A-Z]{1}[0-9]{3}[A-Z]{1}|[0-9]{4}[A-Z]{3}[0-9]{2}|
							        [0-9]{3}[A-Z]{3}[0-9]{2}|[0-9]{3}[A-Z]{3}[0-9]{3}|[0-9]{2}[A-Z]{3}[0-9]{2}|[0-9]{2}[A-Z]{3}[0-9]{3}|[0-9]{1}[A-Z]{3}[0-9]{2}|[0-9]{4}[A-Z]{2}[0-9]{2}|
							        [0-9]{3}[A-Z]{2}[0-9]{2}|[0-9]{2}[A-Z]{2}[0-9]{2}|[0-9]{1}[A-Z]{2}[0-9]{2}|[0-9]{4}[A-Z]{3}2{1}[AB]{1}|[0-9]{3}[A-Z]{3}2{1}[AB]{1}|[0-9]{2}[A-Z]{3}2{1}[AB]{1}|
							        [0-9]{1}[A-Z]{3}2{1}[AB]{1}|[0-9]{4}[A-Z]{2}2{1}[AB]{1}|[0-9]{3}[A-Z]{2}2{1}[AB]{1}|[0-9]{2}[A-Z]{2}2{1}[AB]{1}|[0-9]{1}[A-Z]{2}2{1}[AB]{1}|[0-9]{4}[A-Z]{2}[0-9]{3}|
							        [0-9]{3}[A-Z]{2}[0-9]{3}|[0-9]{2}[A-Z]{2}[0-9]{3}|[0-9]{1}[A-Z]{2}[0-9]{3})$";

			// IgnorePatternWhitespace drops the line breaks and indentation inside the pattern.
			// Without IgnoreCase, letters must be uppercase, so AB-123-CD and 12ABC34 match but
			// ab-123-cd fails.
			return new Regex(validImmatriculationPattern, RegexOptions.IgnorePatternWhitespace);
		}

		internal static bool ImmatriculationIsValid(string immatriculation)
		{
			bool isValid = ValidImmatriculationRegex.IsMatch(immatriculation);
			return isValid;
		}
	}
}
