/* Stand-in for user32.dll's GetKeyState, which the login forms call to show the caps-lock guide.
   Mono maps user32.dll to this library (dllmap in 001_zalveNix/App.config). The toggle keys' state
   (caps lock, num lock, scroll lock) is read from the X server's keyboard indicators; libX11 is
   opened at run time, so building needs no X headers. Other keys, or no display: not pressed (0). */
#include <dlfcn.h>
#include <stddef.h>

typedef void *(*open_display_t)(const char *);
typedef int (*get_indicator_state_t)(void *, unsigned int, unsigned int *);

short GetKeyState(int key)
{
	static void *display;
	static get_indicator_state_t get_indicator_state;
	unsigned int state = 0;
	int bit = key == 0x14 ? 0 : key == 0x90 ? 1 : key == 0x91 ? 2 : -1; /* VK_CAPITAL, VK_NUMLOCK, VK_SCROLL */

	if (bit < 0)
		return 0;
	if (!display) {
		void *x11 = dlopen("libX11.so.6", RTLD_LAZY);
		open_display_t open_display = x11 ? (open_display_t)dlsym(x11, "XOpenDisplay") : NULL;
		get_indicator_state = x11 ? (get_indicator_state_t)dlsym(x11, "XkbGetIndicatorState") : NULL;
		display = open_display && get_indicator_state ? open_display(NULL) : NULL;
		if (!display)
			return 0;
	}
	if (get_indicator_state(display, 0x0100 /* XkbUseCoreKbd */, &state) != 0)
		return 0;
	return (short)((state >> bit) & 1);
}
