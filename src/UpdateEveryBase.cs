/// <summary>
/// The same updater as GUI_UpdateEvery (updateEvery, OnEnable/OnDisable, UpdateEvery), under the
/// name the flight scripts use.
/// </summary>
public class UpdateEveryBase : GUI_UpdateEvery
{
}
