namespace Proto
{
    // Values of ProtoFightInfo.type. AnimalPlayer.fightUpdate reads 1 as hp, 2 mp, 4 fight state,
    // 6 speed, 10 camp, 12 level.

    public static class ProtoFightCommand
    {
        public const int Pro_DamageState = 4;
        public const int Pro_DamageSpeed = 6;
    }

    /// <summary>Kinds of hp change; Cure and Change are not among the types AnimalPlayer handles.</summary>
    public static class FightHpTyp
    {
        public const int Hurt = 1;
        public const int Cure = 3;
        public const int Change = 5;
    }

    public enum FightAttributeType
    {
        MOV_SPEED = 6,
    }
}
