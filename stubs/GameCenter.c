/* Stand-in for Game Center, a sign-in and leaderboard service: the native side of the iOS bridge
 * that GameCenterManagerScript calls. It keeps each leaderboard's best score and the unlocked
 * achievements, prints each request, and its display calls print what it holds.
 * _gameCenterState is its one query: all that it holds, as text. */
#include <stdio.h>
#include <string.h>

#define MAX_ENTRIES 64
#define MAX_ID 128

static char boards[MAX_ENTRIES][MAX_ID];
static int scores[MAX_ENTRIES];
static int boardCount;
static char achievements[MAX_ENTRIES][MAX_ID];
static int achievementCount;
static int signedIn;
static char state[MAX_ENTRIES * 2 * (MAX_ID + 16)];

static int find(char list[][MAX_ID], int count, const char *id)
{
	for (int i = 0; i < count; i++)
		if (strcmp(list[i], id) == 0)
			return i;
	return -1;
}

static int add(char list[][MAX_ID], int *count, const char *id)
{
	if (*count == MAX_ENTRIES)
		return -1;
	snprintf(list[*count], MAX_ID, "%s", id);
	return (*count)++;
}

void _authenticateLocalPlayer(void)
{
	signedIn = 1;
	printf("Game Center: local player signed in\n");
	fflush(stdout);
}

void _submitScoreToLeaderBoard(const char *leaderboard_id, int score)
{
	int i = find(boards, boardCount, leaderboard_id);
	printf("Game Center: score %d submitted to %s\n", score, leaderboard_id);
	if (i < 0 && (i = add(boards, &boardCount, leaderboard_id)) >= 0)
		scores[i] = score;
	else if (i >= 0 && score > scores[i])
		scores[i] = score;
	fflush(stdout);
}

void _unlockAchievement(const char *achievement_id)
{
	printf("Game Center: achievement %s unlocked\n", achievement_id);
	if (find(achievements, achievementCount, achievement_id) < 0)
		add(achievements, &achievementCount, achievement_id);
	fflush(stdout);
}

void _displayAchievements(void)
{
	printf("Game Center achievements:");
	for (int i = 0; i < achievementCount; i++)
		printf(" %s", achievements[i]);
	printf("\n");
	fflush(stdout);
}

void _displayLeaderBoard(const char *leaderBoard_id)
{
	int i = find(boards, boardCount, leaderBoard_id);
	if (i < 0)
		printf("Game Center leaderboard %s: no score\n", leaderBoard_id);
	else
		printf("Game Center leaderboard %s: best %d\n", leaderBoard_id, scores[i]);
	fflush(stdout);
}

const char *_gameCenterState(void)
{
	size_t used = 0;
	state[0] = '\0';
	if (signedIn)
		used += snprintf(state, sizeof state, "signed-in;");
	for (int i = 0; i < boardCount; i++)
		used += snprintf(state + used, sizeof state - used, "%s=%d;", boards[i], scores[i]);
	for (int i = 0; i < achievementCount; i++)
		used += snprintf(state + used, sizeof state - used, "achievement:%s;", achievements[i]);
	return state;
}
