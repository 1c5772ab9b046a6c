[
 "Fly the balloon to today's city!",
 "A new mini-game opens every three days.",
 "Win three stars on every game of a continent to land its pin."
]
