/*
 * Holds two groups of string constants for Firebase authentication errors: FirebaseErrorCodes with
 * the error code strings, and FirebaseErrorTexts with Polish messages meant for the user. Each
 * code constant has a text constant of the same name. The text class also adds OTHER and
 * ERROR_TO_MANY_REQUESTS, which have no code counterpart. Nothing here links a code to its text,
 * so any caller that shows a message has to choose the matching text constant itself.
 */
namespace ESelf.Droid
{
    /// <summary>
    /// Error code strings, each kept as a const named after the code it holds. Because these are
    /// compile-time constants, their values are copied into every assembly that uses them, so
    /// changing a value means rebuilding those assemblies.
    /// </summary>
    public static class FirebaseErrorCodes
    {
        /// <summary>
        /// The codes are not listed in the same order as the matching messages in
        /// FirebaseErrorTexts, so match them by name rather than by position.
        /// </summary>
        public const string ERROR_MISSING_CLIENT_IDENTIFIER = "ERROR_MISSING_CLIENT_IDENTIFIER";

        public const string ERROR_REQUIRES_RECENT_LOGIN = "ERROR_REQUIRES_RECENT_LOGIN";

        public const string ERROR_APP_NOT_AUTHORIZED = "ERROR_APP_NOT_AUTHORIZED";

        public const string ERROR_MISSING_MULTI_FACTOR_SESSION = "ERROR_MISSING_MULTI_FACTOR_SESSION";

        public const string ERROR_MISSING_MULTI_FACTOR_INFO = "ERROR_MISSING_MULTI_FACTOR_INFO";

        public const string ERROR_INVALID_MULTI_FACTOR_SESSION = "ERROR_INVALID_MULTI_FACTOR_SESSION";

        public const string ERROR_MULTI_FACTOR_INFO_NOT_FOUND = "ERROR_MULTI_FACTOR_INFO_NOT_FOUND";

        public const string ERROR_SECOND_FACTOR_REQUIRED = "ERROR_SECOND_FACTOR_REQUIRED";

        public const string ERROR_SECOND_FACTOR_ALREADY_ENROLLED = "ERROR_SECOND_FACTOR_ALREADY_ENROLLED";

        public const string ERROR_MAXIMUM_SECOND_FACTOR_COUNT_EXCEEDED = "ERROR_MAXIMUM_SECOND_FACTOR_COUNT_EXCEEDED";

        public const string ERROR_UNSUPPORTED_FIRST_FACTOR = "ERROR_UNSUPPORTED_FIRST_FACTOR";

        public const string ERROR_EMAIL_CHANGE_NEEDS_VERIFICATION = "ERROR_EMAIL_CHANGE_NEEDS_VERIFICATION";

        public const string ERROR_MISSING_PHONE_NUMBER = "ERROR_MISSING_PHONE_NUMBER";

        public const string ERROR_INVALID_PHONE_NUMBER = "ERROR_INVALID_PHONE_NUMBER";

        public const string ERROR_MISSING_VERIFICATION_CODE = "ERROR_MISSING_VERIFICATION_CODE";

        public const string ERROR_INVALID_VERIFICATION_CODE = "ERROR_INVALID_VERIFICATION_CODE";

        public const string ERROR_MISSING_VERIFICATION_ID = "ERROR_MISSING_VERIFICATION_ID ";

        public const string ERROR_QUOTA_EXCEEDED = "ERROR_QUOTA_EXCEEDED";

        public const string ERROR_INVALID_VERIFICATION_ID = "ERROR_INVALID_VERIFICATION_ID";

        public const string ERROR_SESSION_EXPIRED = "ERROR_SESSION_EXPIRED";

        public const string ERROR_EMAIL_ALREADY_IN_USE = "ERROR_EMAIL_ALREADY_IN_USE";
    }

    /// <summary>
    /// Polish messages shown to the user. Each one has the same constant name as its code in
    /// FirebaseErrorCodes, and several codes share identical wording.
    /// </summary>
    public static class FirebaseErrorTexts
    {
        public const string ERROR_REQUIRES_RECENT_LOGIN = "Ta operacja wymaga ponownego zalogowania.";

        public const string ERROR_MISSING_CLIENT_IDENTIFIER = "Nieprawidłowy indentyfikator użytkownika.";

        /// <summary>
        /// This message points to the project configuration rather than to anything the user did.
        /// </summary>
        public const string ERROR_APP_NOT_AUTHORIZED = "Aplikacja nie jest prawidłowo skonfigurowana w ustaweniach Firebase!";

        public const string ERROR_MISSING_MULTI_FACTOR_SESSION = "Wymagana autoryzacja dwu stopniowa.";

        public const string ERROR_MISSING_MULTI_FACTOR_INFO = "Brakuje informacji o dwu stopniowej weryfikacji.";

        public const string ERROR_INVALID_MULTI_FACTOR_SESSION = "Nieprawidłowa autoryzacja dwu stopniowa.";

        /// <summary>
        /// This text is the same as the text for ERROR_SECOND_FACTOR_REQUIRED, so the user sees the
        /// same message for both codes.
        /// </summary>
        public const string ERROR_MULTI_FACTOR_INFO_NOT_FOUND = "Ta operacja wymaga dwu stopniowej weryfikacji.";

        public const string ERROR_SECOND_FACTOR_REQUIRED = "Ta operacja wymaga dwu stopniowej weryfikacji.";

        public const string ERROR_SECOND_FACTOR_ALREADY_ENROLLED = "Nie można drugi raz utworzyć dwu stopniowej weryfikacji.";

        public const string ERROR_MAXIMUM_SECOND_FACTOR_COUNT_EXCEEDED = "Przekroczyłeś limit prób dwu stopniowej weryfikacji.";

        public const string ERROR_UNSUPPORTED_FIRST_FACTOR = "Aby skorzystać z dwu stopniowej weryfikacji, zaloguj się standardową metodą.";

        public const string ERROR_EMAIL_CHANGE_NEEDS_VERIFICATION = "Aby uruchomić dwu stopniową weryfikację musisz posiadać potwierdzone konto e-mail.";

        /// <summary>
        /// The missing and invalid phone number codes produce the same message.
        /// </summary>
        public const string ERROR_MISSING_PHONE_NUMBER = "Wprowadź prawidłowy numer telefonu na który ma zostać przesłany kod weryfikacjyny.";

        public const string ERROR_INVALID_PHONE_NUMBER = "Wprowadź prawidłowy numer telefonu na który ma zostać przesłany kod weryfikacjyny.";

        public const string ERROR_MISSING_VERIFICATION_CODE = "Nieprawidłowy kod potwierdzenia!";

        public const string ERROR_INVALID_VERIFICATION_CODE = "Nieprawidłowy kod, wprowadź ponownie!";

        /// <summary>
        /// This text is the same as the text for ERROR_INVALID_VERIFICATION_ID.
        /// </summary>
        public const string ERROR_MISSING_VERIFICATION_ID = "Wystąpił problem z weryfikacją.";

        public const string ERROR_SESSION_EXPIRED = "Twój kod sms wygasł. Skorzystaj z nowego.";

        public const string ERROR_QUOTA_EXCEEDED = "Limit weryfikacji sms został przekroczony dla tego projektu.";

        public const string ERROR_INVALID_VERIFICATION_ID = "Wystąpił problem z weryfikacją.";

        public const string ERROR_EMAIL_ALREADY_IN_USE = "Wprowadzony adres e-mail jest już skojarzony z innym kontem.";

        /// <summary>
        /// A general "unknown problem" message with no code constant of the same name.
        /// </summary>
        public const string OTHER = "Wystąpił nieznany problem.";

        /// <summary>
        /// A text for a too-many-requests condition that has no constant in FirebaseErrorCodes.
        /// </summary>
        public const string ERROR_TO_MANY_REQUESTS = "Zablokowaliśmy wszystkie zapytania z twojego urządzenia z powodu podejrzanej aktywności. Spróbuj ponownie później.";
    }
}
