// The phone's shell (stubs/PhoneHost) raises what the screen and keys raise on the platform's elements.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PhoneHost")]
