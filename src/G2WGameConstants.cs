// The older name of the same store; its statics are RALVENIXGameConstants's.
public class G2WGameConstants : RALVENIXGameConstants { }
