using Firebase.Database;

/// <summary>
/// Listens to one database path through FireBaseGragh.RegisterListener: the value and child events
/// of that path.
/// </summary>
public interface IFireBaseListener
{
    void OnValueChanged(object sender, ValueChangedEventArgs e);
    void OnChildAdded(object sender, ChildChangedEventArgs e);
    void OnChildChanged(object sender, ChildChangedEventArgs e);
    void OnChildRemoved(object sender, ChildChangedEventArgs e);
    void OnChildMoved(object sender, ChildChangedEventArgs e);
}
