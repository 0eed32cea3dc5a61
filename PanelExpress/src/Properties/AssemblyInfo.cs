using System.Runtime.CompilerServices;

// The tests drive the program through its own (mostly internal and private) classes.
[assembly: InternalsVisibleTo("PanelExpress.Tests")]
