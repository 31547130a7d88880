/// <summary>
/// The store used off the OUYA: outside the console the purchases go to the same store calls.
/// </summary>
public class EditorPayment : OUYAPayment
{
}
