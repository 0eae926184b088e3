/// <summary>
/// Game exception that also prints its message to the message console as an error, unless the
/// second constructor is told not to.
/// </summary>
public class WbException : System.Exception {
   public WbException (string errorMsg) : base (errorMsg) {
      WbMessageConsole.printMessage("WbException: " + errorMsg, WbMessageType.Error);
   }

   public WbException (string errorMsg, bool printErrorMessage) : base (errorMsg) {
      if (printErrorMessage) {
         WbMessageConsole.printMessage("WbException: " + errorMsg, WbMessageType.Error);
      }
   }
}
