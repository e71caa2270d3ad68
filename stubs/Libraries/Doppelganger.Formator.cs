/*
 * Stand-in for the Doppelganger.Formator library, which no registry serves: the phone number
 * formatter that TelephoneInput calls, handing on to libphonenumber-csharp. Numbers without a
 * country code are read as French.
 */
using PhoneNumbers;

namespace Doppelganger.Formator.Implementations
{
  public static class PhoneNumberFormatter
  {
    public static string FormatePhoneNumber(string phoneNumber)
    {
      PhoneNumberUtil util = PhoneNumberUtil.GetInstance();
      PhoneNumber number;
      try
      {
        number = util.Parse(phoneNumber, "FR");
      }
      catch (NumberParseException exception)
      {
        throw new FormatException(exception.Message, exception);
      }

      if (!util.IsValidNumber(number))
      {
        throw new FormatException($"'{phoneNumber}' n'est pas un numéro de téléphone valide");
      }

      return util.Format(number, PhoneNumberFormat.INTERNATIONAL);
    }
  }
}
