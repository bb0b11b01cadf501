/* Skript der Dienstfahrten-Webparts; beide registrieren es, aufgerufen wird nichts daraus. */
