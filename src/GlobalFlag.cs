public class GlobalFlag : SavableSingleton<GlobalFlag>
{
    public bool debugFlag;
}
