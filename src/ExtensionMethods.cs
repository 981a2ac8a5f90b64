/// <summary>
/// Extension on Animator that reports whether its controller has a parameter with both the given
/// name and type, scanning parameters linearly.
/// </summary>
public static class ExtensionMethods {
    public static bool HasParameterOfType( this UnityEngine.Animator self, string name, UnityEngine.AnimatorControllerParameterType type )
    {
        UnityEngine.AnimatorControllerParameter[] parameters = self.parameters;
        foreach( UnityEngine.AnimatorControllerParameter currParam in parameters )
        {
            if( currParam.type == type && currParam.name == name )
            {
                return true;
            }
        }
        return false;
    }
}
