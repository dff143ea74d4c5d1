#!/bin/sh
# Points the host names the program uses at this machine, where the stand-in servers listen.
grep -q "www.vendor.example" /etc/hosts || echo "127.0.0.1 www.vendor.example errorreport.example" >> /etc/hosts
