// placeholder: replaced by the scene's own file
public static partial class Scenes { static void BuildMenu() { } }
