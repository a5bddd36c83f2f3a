public enum ChallengeStatus
{

    Challenging = 0, //已参与


        NewChallenge = 1, //当前可参与


        NoChallenge = 2 //不可参与

}
