/*
 * Two-state sign-in flag, where 0 means not signed in and 1 means signed in.
 */
namespace DradeZo.Enumerations
{
    public enum SigninStatus
    {
        NotSignin = 0,
        Signined = 1,
    }
}
