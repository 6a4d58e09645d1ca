// Stand-in for the EZ GUI asset: UITextField, a text entry field (the player's typing lands in Text).
public class UITextField : EZLabel
{
}
