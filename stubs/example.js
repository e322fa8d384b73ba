var clip : AnimationInfo; Physics.bounceTreshold = 2; // bounceTreshold
