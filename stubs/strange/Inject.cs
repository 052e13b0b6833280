// Stand-in for StrangeIoC's [Inject] attribute (global namespace, as in StrangeIoC): marks the members of a
// mediator that the injection binder fills.
using System;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
public class InjectAttribute : Attribute
{
}
