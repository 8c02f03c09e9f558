// Stand-in for the framework's Property (kairo.unity.util): src only names the type (the unused
// field SubForm.sysSave_) and calls none of its members.
namespace kairo.unity.util
{
    public class Property
    {
    }
}
